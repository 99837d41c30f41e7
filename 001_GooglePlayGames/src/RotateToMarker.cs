using UnityEngine;

/// <summary>
/// Turns the menu cube over rotationTime seconds until the given side faces the camera the way
/// view does.
/// </summary>
public class RotateToMarker : MonoBehaviour
{
    public Transform view;
    public Transform[] sides = new Transform[0];
    public float rotationTime = 0.5f;

    private Quaternion from;
    private Quaternion to;
    private float timer;
    private bool turning;

    public void RotateToSide(int side)
    {
        from = rotation;
        to = view.rotation * Quaternion.Inverse(sides[side].rotation) * rotation;
        timer = 0;
        turning = true;
    }

    void Update()
    {
        if (turning)
        {
            timer += Time.deltaTime;
            rotation = Quaternion.Slerp(from, to, timer / rotationTime);
            turning = timer < rotationTime;
        }
    }
}
