/*
 * The shown flag is set before the base appear handler runs and cleared after the base disappear
 * handler runs.
 */
using UnityEngine;

public class ObstaclePreviewController : UIAnimatedController
{
    private bool shown = false;
    public UIView background;

    public override void ViewDidAppear()
    {
        shown = true;
        base.ViewDidAppear();
    }

    public override void ViewDidDisappear()
    {
        base.ViewDidDisappear();
        shown = false;
    }
}
