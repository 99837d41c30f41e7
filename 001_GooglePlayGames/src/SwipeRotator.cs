using UnityEngine;

/// <summary>
/// Turns the menu cube a quarter at a time over rotationTime seconds, about the screen's vertical
/// axis (view.forward) or its horizontal one (view.right); view is the face turned to the camera,
/// its up toward it. Direction 1 brings the top face (or, vertical, the left one) to the front.
/// </summary>
public class SwipeRotator : MonoBehaviour
{
    public Transform view;
    public float rotationTime = 0.5f;

    private Quaternion from;
    private Quaternion to;
    private float timer;
    private bool turning;

    public void SetRotation(float direction, bool vertical)
    {
        // A turn still going is finished first, so turns add up to whole quarters.
        if (turning)
        {
            rotation = to;
        }
        from = rotation;
        to = Quaternion.AngleAxis(-90f * direction, vertical ? view.forward : view.right) * from;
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
