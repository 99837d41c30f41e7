using UnityEngine;

/// <summary>
/// Scrolling list: moves up and down within yArea, dragged on its layer or by a scroll bar.
/// </summary>
public class UITouchScroller : MonoBehaviour
{
    public Vector2 size;
    public Interval yArea = new Interval(0f, 0f);
    public UILayer layer;
    public UIScrollBar bar;
    Vector2 last;

    void Start()
    {
        if (layer)
        {
            layer.onSetEvent += Drag;
        }
    }

    void Drag(UITouch touch)
    {
        if (touch.phase == TouchPhase.Moved)
        {
            MoveList(new Vector2(0f, touch.ray.origin.y - last.y));
        }
        last = touch.ray.origin;
    }

    public void MoveList(Vector2 delta)
    {
        Vector3 p = localPosition;
        p.y = Mathf.Clamp(p.y + delta.y, yArea.min, yArea.max);
        localPosition = p;
        if (bar)
        {
            // The handle is at its top (1) while the list is at yArea.min.
            bar.SetState(0f, (yArea.max - p.y) / (yArea.max - yArea.min));
        }
    }
}
