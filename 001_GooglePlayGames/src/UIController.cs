using UnityEngine;

/// <summary>
/// Screen controller: shows and hides its view, then tells it appeared or disappeared.
/// </summary>
public class UIController : MonoBehaviour
{
    public UIView view;
    public UIController rootControler;

    public bool show
    {
        get { return view && view.show; }
    }

    public virtual void Show()
    {
        view.show = true;
        ViewDidAppear();
    }

    public virtual void Hide()
    {
        view.readyToHide = true;
        view.show = false;
        ViewDidDisappear();
    }

    public virtual void ViewDidAppear()
    {
    }

    public virtual void ViewDidDisappear()
    {
    }
}
