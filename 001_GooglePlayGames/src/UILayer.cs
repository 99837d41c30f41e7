using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Touch surface: takes the touches on its area, raises onSetEvent and hands them to its listeners.
/// </summary>
public class UILayer : UIElement, UIEventSource, UIEventListener
{
    public Vector2 size;
    public event Action<UITouch> onSetEvent = (t) => { };

    readonly List<UIEventListener> listeners = new List<UIEventListener>();

    public int order
    {
        get { return depth; }
    }

    public bool Contains(Ray ray)
    {
        return onScreen && new Rect(position.x - size.x / 2f, position.y - size.y / 2f, size.x, size.y).Contains(ray.origin);
    }

    public virtual bool SetEvent(UITouch touch)
    {
        onSetEvent(touch);
        UIManager.Dispatch(listeners, touch);
        return true;
    }

    public void AddListener(UIEventListener listener)
    {
        if (!listeners.Contains(listener))
        {
            listeners.Add(listener);
        }
    }

    public void RemoveListener(UIEventListener listener)
    {
        listeners.Remove(listener);
    }

    /// <summary>
    /// Hooks a layer made at run time (a copy) into the input.
    /// </summary>
    public void Register()
    {
        Listen(true);
    }
}
