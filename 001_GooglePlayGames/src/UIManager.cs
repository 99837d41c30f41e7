/*
 * Each frame, every Unity touch becomes a UITouch on the UI camera's ray and goes to Dispatch,
 * which UILayer also uses for its own listeners.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// UI root on the UI camera: sends each touch to the listeners that contain it, in order, until one takes it.
/// </summary>
public class UIManager : MonoBehaviour, UIEventSource
{
    public static UIManager current;
    public static bool enableInput = true;

    static readonly UIOrderComparer comparer = new UIOrderComparer();
    readonly List<UIEventListener> listeners = new List<UIEventListener>();

    void Awake()
    {
        // The last UIManager to wake becomes the root that elements with no layer above them
        // register with.
        current = this;
        enableInput = true;
    }

    void Update()
    {
        if (!enableInput)
        {
            return;
        }
        foreach (Touch touch in Input.touches)
        {
            using (UITouch uiTouch = new UITouch(camera.ScreenPointToRay(touch.position), touch))
            {
                Dispatch(listeners, uiTouch);
            }
        }
    }

    public static bool Dispatch(List<UIEventListener> listeners, UITouch touch)
    {
        // Listeners whose Unity objects were destroyed test false through the Object cast and are
        // removed first.
        listeners.RemoveAll(l => !(l as Object));
        // The sorted copy lets handlers add or remove listeners without breaking this loop.
        foreach (UIEventListener listener in listeners.OrderBy(l => l, comparer).ToList())
        {
            // The first active listener that contains the ray and takes the touch ends the
            // dispatch.
            if (((Behaviour)listener).isActiveAndEnabled && listener.Contains(touch.ray) && listener.SetEvent(touch))
            {
                return true;
            }
        }
        return false;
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
}
