using System;
using UnityEngine;

/// <summary>
/// Clickable element: a touch that begins on it and is released on it clicks it, unless disabled.
/// </summary>
public class UIButton : UIElement, UIEventListener
{
    public event Action<UIButton> onClicked = (b) => { };

    public Vector2 size = new Vector2(100f, 60f);
    [SerializeField] bool disabled;
    bool pressed;

    UIButtonView view
    {
        get { return GetComponent<UIButtonView>(); }
    }

    public bool disable
    {
        get { return disabled; }
        set
        {
            disabled = value;
            if (view)
            {
                view.Disable(value);
            }
        }
    }

    public int order
    {
        get { return depth; }
    }

    public bool Contains(Ray ray)
    {
        return onScreen && new Rect(position.x - size.x / 2f, position.y - size.y / 2f, size.x, size.y).Contains(ray.origin);
    }

    /// <summary>
    /// A disabled button takes the touch and does nothing.
    /// </summary>
    public bool SetEvent(UITouch touch)
    {
        if (disabled)
        {
            return true;
        }
        if (touch.phase == TouchPhase.Began)
        {
            Press(true);
        }
        else if (touch.phase == TouchPhase.Ended && pressed)
        {
            Press(false);
            onClicked(this);
        }
        else if (touch.phase == TouchPhase.Canceled)
        {
            Press(false);
        }
        return true;
    }

    protected override void ShowChildren(bool value)
    {
        if (view)
        {
            view.Show(value);
        }
        else
        {
            base.ShowChildren(value);
        }
    }

    void Press(bool value)
    {
        pressed = value;
        if (view)
        {
            view.Press(value);
        }
    }

    void Update()
    {
        // Released elsewhere: the press is over.
        if (pressed && Input.touchCount == 0)
        {
            Press(false);
        }
    }
}
