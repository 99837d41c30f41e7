using System;
using UnityEngine;

/// <summary>
/// Base of the game's own UI: an element shown or hidden together with the elements under it.
/// </summary>
public class UIElement : MonoBehaviour
{
    public event Action<UIElement> onShow = (e) => { };

    [SerializeField] bool visible = true;
    [SerializeField] int order;
    bool forced;

    public int depth
    {
        get { return order; }
        set { order = value; }
    }

    /// <summary>
    /// A change reaches the elements under this one, then onShow and the OnShow/OnHide message.
    /// </summary>
    public virtual bool show
    {
        get { return visible; }
        set
        {
            if (visible == value)
            {
                return;
            }
            visible = value;
            ShowChildren(value);
            Draw();
            onShow(this);
            SendMessage(value ? "OnShow" : "OnHide", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Seen on the screen: shown (or forced), active, and every element above it seen too.
    /// </summary>
    public bool onScreen
    {
        get
        {
            UIElement parent = Above<UIElement>();
            return (show || forced) && gameObject.activeInHierarchy && (parent == null || parent.onScreen);
        }
    }

    /// <summary>
    /// Keeps the element drawn whatever its show state, e.g. while a hide animation plays.
    /// </summary>
    public void ForceShow(bool value)
    {
        forced = value;
        Draw();
    }

    public T Copy<T>() where T : UIElement
    {
        return (T)Instantiate(this, transform.position, transform.rotation, transform.parent);
    }

    protected virtual void ShowChildren(bool value)
    {
        ShowUnder(transform, value);
    }

    static void ShowUnder(Transform parent, bool value)
    {
        foreach (Transform child in parent)
        {
            UIElement[] elements = child.GetComponents<UIElement>();
            foreach (UIElement element in elements)
            {
                element.show = value;
            }
            if (elements.Length == 0)
            {
                ShowUnder(child, value);
            }
        }
    }

    void Draw()
    {
        if (renderer)
        {
            renderer.enabled = visible || forced;
        }
    }

    /// <summary>
    /// Listeners hear touches through the layer above them, else through the UI root.
    /// </summary>
    protected void Listen(bool on)
    {
        UIEventListener listener = this as UIEventListener;
        UIEventSource source = Above<UILayer>() ?? (UIEventSource)UIManager.current;
        if (listener == null || source == null)
        {
            return;
        }
        if (on)
        {
            source.AddListener(listener);
        }
        else
        {
            source.RemoveListener(listener);
        }
    }

    void OnEnable()
    {
        Listen(true);
    }

    void OnDisable()
    {
        Listen(false);
    }

    T Above<T>() where T : Component
    {
        for (Transform t = transform.parent; t != null; t = t.parent)
        {
            T found = t.GetComponent<T>();
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
