using UnityEngine;

/// <summary>
/// Daily task view.
/// </summary>
public class DailyTaskView : MonoBehaviour
{

	// Indicators global for all and for each task's part
	public UIIndicator globalState;
	// All possible UIIndicator
	public UIIndicator[] itemsStates;
	// UI representation of DailyTask bar at the top of screen
	public UIFadingBar bar;

	// Use this for initialization
	void Start ()
	{
		// Subscribe to show bar event
		bar.onShowBar += HandleBarOnShow;
		DailyTaskTimedController.Find ().onRefresh += (controller) => bar.Show ();
	}

	void HandleBarOnShow (UIFadingBar obj)
	{
		// Looked up each time the bar shows, so the icons reflect the controller's state at that
		// moment.
		DailyTaskTimedController controller = Finder.Find<DailyTaskTimedController> (); 
		if (controller) {
			SetGlobalState (controller.isCompleted);

			// Loops over the controller's parts, so itemsStates must be at least that long or
			// SetItemState goes out of range.
			for (int i = 0; i < controller.completedParts.Length; i++) {
				SetItemState (i, controller.completedParts [i]);
			}
		}
	}

	/**
	 * Sets the global task indicator state
	 */
	public void SetGlobalState (bool state)
	{
		// global indicator has 2 state : no plus / has plus, so state cast ok
		globalState.SetState (state ? 1 : 0);
	}

	/**
	 * Sets green plus on task bar
	 */
	public void SetItemState (int index, bool state)
	{
		// State 1 shows the plus, 0 hides it.
		itemsStates [index].SetState (state ? 1 : 0);
	}
}
