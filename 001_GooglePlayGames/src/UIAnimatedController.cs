/*
 * Extends UIController so that Show and Hide wait on timers, play sounds and drive curve
 * animations. Show plays showSound, then after showDelay stops the hide animations, plays the show
 * animations and calls the base Show. Hide cancels a pending show, plays hidesound and the hide
 * animations. After hideDelay it stops them and calls the base Hide, unless this controller
 * belongs to the root UIStatesController's current state.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// UIController wich can use animation in Show/Hide process
/// </summary>
public class UIAnimatedController : UIController {

    /// <summary>
    /// Show animations list
    /// </summary>
    public CurveAnimation[] showAnimations;

    /// <summary>
    /// Hide animations list
    /// </summary>
    public CurveAnimation[] hideAnimations;

    /// <summary>
    /// Show sound
    /// </summary>
    public SoundClipWrap showSound;
    /// <summary>
    /// Hide sound
    /// </summary>
    public SoundClipWrap hidesound;

    public float hideDelay = 0;
    public float showDelay = 0;

    Timer showDelayTmr, hideDelayTmr;
    /// <summary>
    /// Showing overriden method
    /// </summary>
    public override void Show() {
        if (showSound)
        {
            showSound.Play(1f);
        }
        
        
        // Kept so that Hide can cancel a show that is still waiting; calling Show twice tracks
        // only the latest timer.
        showDelayTmr = Timer.Create(showDelay,true);
        showDelayTmr.onTimeUp += timer =>
        {
            foreach (var curveAnimation in hideAnimations)
            {
                curveAnimation.Stop();
            }
            foreach (var curveAnimation in showAnimations)
            {
                curveAnimation.Play(false);
            }
            timer.Remove();
            base.Show();
        };
    }
    /// <summary>
    /// Hiding overriden method
    /// </summary>
    public override void Hide() {
        view.readyToHide = false;
        if (showDelayTmr)
        {
            showDelayTmr.Remove();
        }
        if (hidesound)
        {
            hidesound.Play(1f);
        }
        // Hide animations start right away and run through hideDelay, after which the timer stops
        // them.
        var timer = Timer.Create(hideDelay,true);
        foreach (var curveAnimation in hideAnimations)
        {
            curveAnimation.Play(false);
        }
        timer.onTimeUp += aTimer =>
        {
            foreach (var curveAnimation in hideAnimations)
            {
                curveAnimation.Stop();
            }
            aTimer.Remove();
            // A controller that is still listed in the current state stays visible after its hide
            // animation.
            if (!IsPartOfCurrentState())
            {
                base.Hide();
            }
        };
    }

    private bool IsPartOfCurrentState()
    {
        UIStatesController controller = rootControler as UIStatesController;
        // With no UIStatesController as root, this returns false, so the base Hide runs.
        if (!controller) return false;
        
        // Get states
        UIStatesController.State currentState = controller.currentState;
        // Each index in the current state points into controller.controllers; a match means this
        // controller is part of that state.
        foreach (var index in currentState.indexes)
        {
            if (controller.controllers[index] == this)
            {
                return true;
            }
        }
        return false;
    }

}
