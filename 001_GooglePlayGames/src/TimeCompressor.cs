using UnityEngine;

/// <summary>
/// Eases the game's time scale from its current value to timeScale over duration seconds of real
/// time: slow motion near a face edge and back to normal over the face jump.
/// </summary>
public class TimeCompressor : MonoBehaviour
{
    public float timeScale = 0.3f;
    public float duration = 0.5f;

    private float from;
    private float timer;

    public bool isPlaying { get; private set; }

    public void Play()
    {
        from = Time.timeScale;
        timer = 0;
        isPlaying = true;
    }

    public void Stop()
    {
        isPlaying = false;
    }

    void Update()
    {
        // A paused run keeps its time scale; the easing goes on after it.
        if (isPlaying && Movement.canMove)
        {
            timer += Time.unscaledDeltaTime;
            Time.timeScale = Mathf.Lerp(from, timeScale, timer / duration);
            isPlaying = timer < duration;
        }
    }
}
