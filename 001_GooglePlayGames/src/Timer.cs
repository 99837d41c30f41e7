using System;
using UnityEngine;

/// <summary>
/// Counts time down on its own object and starts over when it runs out, until it is removed.
/// </summary>
public class Timer : MonoBehaviour
{
    public event Action<Timer> onTimeUp = (t) => { };
    public event Action<Timer, float> OnTick = (t, dt) => { };
    public event Action<Timer> onUpdate = (t) => { };

    public float time;
    public float timeLeft;
    public bool isPaused;
    public bool realtime;
    public string comment = "";

    /// <summary>
    /// Elapsed part of the time, from 0 to 1.
    /// </summary>
    public float rate
    {
        get { return time > 0 ? Mathf.Clamp01(1 - timeLeft / time) : 1; }
    }

    public static Timer Create(float time = 0, bool realtime = false)
    {
        Timer timer = new GameObject("Timer").AddComponent<Timer>();
        timer.realtime = realtime;
        timer.SetTime(time);
        return timer;
    }

    public void SetTime(float time)
    {
        this.time = time;
        timeLeft = time;
    }

    public void Remove()
    {
        // Stops at once; the object itself goes at the frame's end.
        enabled = false;
        Destroy(gameObject);
    }

    void Update()
    {
        onUpdate(this);
        if (isPaused)
        {
            return;
        }
        float dt = realtime ? Time.unscaledDeltaTime : Time.deltaTime;
        timeLeft = Mathf.Max(0, timeLeft - dt);
        OnTick(this, dt);
        if (timeLeft <= 0)
        {
            onTimeUp(this);
            if (timeLeft <= 0)
            {
                timeLeft = time;
            }
        }
    }
}
