using UnityEngine;

/// <summary>
/// Straight bar: its fill is stretched along x to the progress.
/// </summary>
public class UILinearProgressBar : UIProgressBar
{
    public Transform fill;

    public override float progress
    {
        get { return base.progress; }
        set
        {
            base.progress = value;
            if (fill)
            {
                fill.localScale = new Vector3(base.progress, 1f, 1f);
            }
        }
    }
}
