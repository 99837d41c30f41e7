using UnityEngine;

/// <summary>
/// Compences root motion from animations by resetting
/// the local position and rotation of this transform after a delay.
/// </summary>
public class RootMotionCompence : MonoBehaviour 
{
    public float time = 1f;


    void Start ()
    {
        // Resets once, time seconds after start. Later root motion is not undone.
        Timer.Create(time, false).onTimeUp += HandleOnTimeUp;
	}

    private void HandleOnTimeUp(Timer obj)
    {
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
    }
}
