/*
 * Shows one task, plus a popup for an unmet requirement. TaskInfoView.Show writes the task's
 * description, reward and completed or failed markers, and stores the task. Update shows the
 * require button while the requirement is unmet; clicking it passes the task's GetRequirement text
 * to RequirementView.Show. RequirementView shows one message at a time and hides after livetime or
 * when either button is clicked; the shop button also opens the Shop state.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RequirementView : MonoBehaviour
{
    public UIButton goToShopBtn;
    public UIButton cancelBtn;
    public UIText msg;
    Timer hideTimer;

    public float livetime = 2f;

    /// <summary>
    /// Static, so every RequirementView shares it: while any one is open, Show on all of them
    /// returns without effect.
    /// </summary>
    public static bool shown = false;

	// Use this for initialization
	void Start ()
	{
	    // Both handlers hide the popup, clear shown and remove a pending hide timer so it cannot
	    // fire later.
	    goToShopBtn.onClicked += a =>
	    {
	        Debug.Log("Do requirement");
	        UIStatesController.Find().Show("Shop", false);
	        gameObject.SetActive(false);
	        shown = false;
	        if (hideTimer)
	        {
	            hideTimer.Remove();
	        }
	    };
	    cancelBtn.onClicked += a => {gameObject.SetActive(false);
	        shown = false;
	        if (hideTimer)
	        {
	            hideTimer.Remove();
	        }
	    };
	}

    /// <summary>
    /// Show the message from Task.GetRequirement()
    /// </summary>
    /// <param name="message"></param>
    public void Show(string message)
    {
        // A second message that arrives while one is shown is dropped, not queued.
        if (shown) return;
        msg.text = message;
        gameObject.SetActive(true);
        shown = true;
        // The hide timer, created with livetime (2 by default), removes itself when it fires and
        // hides the popup.
        hideTimer = Timer.Create(livetime, false);
        hideTimer.onTimeUp += obj =>
        {
            obj.Remove();
            gameObject.SetActive(false);
            shown = false;
        };
    }
}

/// <summary>
/// Presentation of one task completely
/// </summary>
public class TaskInfoView : MonoBehaviour {

    public UIText description;
    public UIText reward;
    public UIElement trigger;
    public UIElement failed;

    public UIButton require;
    public RequirementView requirementView;

    public bool showState = true;
    public bool showMenuDesc = false;
    public bool showStateAnimation = false;
    
    /// <summary>
    /// All animations for this task info view
    /// </summary>
    public CurveAnimation[] animations;
    /// <summary>
    /// Fly object
    /// </summary>
    public MovingObjectsAnimation movingObjectAnim;

    /// <summary>
    /// Set by Show and read by Update and the require click, so Show must be called before either
    /// runs.
    /// </summary>
    private Task task;

    void Start()
    {
        if (require)
        {
            require.onClicked += a =>
            {
                if (requirementView)
                {
                    requirementView.Show(task.GetRequirement());
                }
            };
        }
    }

    /// <summary>
    /// Task view settings
    /// </summary>
    /// <param name="task">Task information</param>
    public void Show(Task task) {

        // With showStateAnimation the markers start inactive and only become active in
        // ShowAnimation.
        if (trigger) trigger.gameObject.SetActive(!showStateAnimation);
        if (failed) failed.gameObject.SetActive(!showStateAnimation);
		// initialDescription is used when showMenuDesc is set, for a completed CountTask whose
		// compare is Greater, or for a completed TimerTask; every other case uses description.
		description.text = showMenuDesc || (task.completed && task is CountTask && (task as CountTask).compare == CompareFunc.Greater)
            || (task.completed && task is TimerTask) ?task.initialDescription : task.description;

        if (reward) reward.text = task.bonusCoins.ToString();
        if (trigger)
        {
            // show is first set false and then to the wanted value, so each call sets it from
            // false even when the value does not change.
            trigger.show = false;
            trigger.show = task.completed && showState;
        }
        if (failed)
        {
            failed.show = false;
            failed.show = task.failed && showState;
        }

        this.task = task;
    }

	void Update () 
    {
	    if (description.show && require)
	    {
	        if (!task.IsRequireSatisfy())
	        {
	            require.show = true;
	        }
	        else
	        {
	            require.show = false;
	        }
	    }
	}

    public void  ShowAnimation() {
        // Only the marker for the task's outcome is activated, and the moving-objects animation
        // plays only for a completed task.
        if (task.completed && trigger) trigger.gameObject.SetActive(true);
        if (task.failed && failed) failed.gameObject.SetActive(true);

        foreach (var curveAnimation in animations)
        {
            curveAnimation.Play(false);
        }
        if (movingObjectAnim && task.completed)
        {
            movingObjectAnim.Play();
        }
    }

    public void StopAnimation() {
        foreach (var curveAnimation in animations)
        {
            curveAnimation.Stop();
        }
        if (movingObjectAnim)
        {
            movingObjectAnim.Stop();
        }
    }
}
