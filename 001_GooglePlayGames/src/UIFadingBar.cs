/*
 * Shows a text bar for showTime seconds. Show raises onShowBar, makes the bar and its text
 * visible, and a one-shot timer hides both and then removes itself. Calls made while the bar is
 * visible are ignored, so the timer is not restarted.
 */
using System;
using UnityEngine;

public class UIFadingBar : UIContainer
{
    public event Action<UIFadingBar> onShowBar = _ => {};
    public UIText text;
    public float showTime = 2f;

    public override bool show
    {
        get
        {
            return base.show;
        }
        // An assignment writes back the current state, so visibility changes only through showBar.
        set
        {
            base.show = showBar;
        }
    }

    public bool showBar
    {
        get
        {
            return show;
        }
        set
        {
            text.show = value;
            base.show = value;
        }
    }

    public void Show()
    {
        if(showBar)
            return;
        
        onShowBar(this);
        showBar = true;
        var timer = Timer.Create(showTime, false);
        timer.onTimeUp += self =>
        {
            showBar = false;
            self.Remove();
        };
    }
}
