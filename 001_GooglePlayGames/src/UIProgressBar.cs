using UnityEngine;

/// <summary>
/// Shows a progress from 0 to 1.
/// </summary>
public class UIProgressBar : UIElement
{
    [SerializeField] float amount;

    public virtual float progress
    {
        get { return amount; }
        set { amount = Mathf.Clamp01(value); }
    }
}
