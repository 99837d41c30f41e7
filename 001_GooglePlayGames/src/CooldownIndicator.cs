/*
 * Pulses a mesh's alpha while its UIView is shown. Showing starts or resumes a timer whose ticks
 * drive the alpha. Hiding pauses the timer and leaves the alpha at 1.
 */
using UnityEngine;

public class CooldownIndicator : MonoBehaviour
{
    public UIView view;
    public MeshEditor meshEditor;
    public float time = 0.2f;
    Timer timer;
    // Use this for initialization
    void Start()
    {
        view = GetComponent<UIView>();
        view.onShow += HandleonShow;
    }


    void HandleonShow(UIElement obj)
    {
        if (obj.show)
        {
            OnShow();
        }
        else
        {
            OnHide();
        }
    }

    int dir = 1;
    void OnShow()
    {
        meshEditor.alpha = 0;

        if (!timer)
        {
            timer = Timer.Create(time, false);
            // Each time-up flips dir, so the next run uses the mirrored formula: timer.rate
            // instead of 1 - timer.rate, or the reverse.
            timer.onTimeUp += ((a) => { dir = -dir; });
            timer.OnTick += ((a, b) =>
            {
                meshEditor.alpha = dir > 0 ? 1 - timer.rate : timer.rate;
            });
        }
        else
        {
            timer.SetTime(time);
            timer.isPaused = false;
        }
    }


    void OnHide()
    {
        meshEditor.alpha = 1;
        if (timer)
        {
            timer.isPaused = true;
        }
    }
}
