using UnityEngine;

/// <summary>
/// Look of the button on the same object: shown, pressed, disabled.
/// </summary>
public class UIButtonView : MonoBehaviour
{
    public virtual void Show(bool value)
    {
        if (renderer)
        {
            renderer.enabled = value;
        }
    }

    public virtual void Press(bool value)
    {
        localScale = Vector3.one * (value ? 0.9f : 1f);
    }

    public virtual void Disable(bool value)
    {
        Show(!value);
    }
}
