/*
 * Shows a row of icon views, one per texture given to SetIcons, with completed icons drawn rotated
 * and unused views hidden. The show property is overridden so showing refreshes the icons and
 * hiding hides the icon views. SetIcons resets every completion flag, so SetIconComplete must come
 * after it, and its change appears at the next refresh.
 */
using UnityEngine;

public class UIDailyTaskDisplay : UIContainer {

    public UIView[] views;
    public Texture[] icons;
    public bool[] iconComplete;

    public override bool show {
        get {
            return base.show;
        }
        set {
            base.show = value;

            if (value) ViewWillAppear();
            else ViewWillDisappear();
        }
    }

    public void SetIcons(Texture[] icons) {
        this.icons = icons;
        iconComplete = new bool[icons.Length];
        ShowIcons();
    }

    public void SetIconComplete(int id) {
        iconComplete[id] = true;
    }

    void ViewWillAppear() {
        ShowIcons();
    }

    void ViewWillDisappear() {
        for (int i = 0; i < icons.Length; ++i) views[i].show = false;
    }

    void ShowIcons() {
        // views must have at least as many entries as icons, or indexing fails here.
        for (int i = 0; i < icons.Length; ++i) {
            views[i].show = true;
            views[i].texture = icons[i];
            if (iconComplete[i]) {
                // A completed icon is rotated 180 degrees; an incomplete one is turned back upright.
                views[i].rotation = Quaternion.AngleAxis(180f, Vector3.forward);
            } else {
                views[i].rotation = Quaternion.identity;
            }
        }
        for (int i = icons.Length; i < views.Length; ++i) {
            views[i].show = false;
        }
    }
}
