/*
 * End-of-mission screen: it plays a finish animation, holds the camera and lists task results.
 * After delay seconds it enables the results component and starts the scale animations. Its
 * buttons replay the mission, play the next one or return to mission select. The static mission
 * must be set before the view appears.
 */
using UnityEngine;
using System;

/// <summary>
/// Mission finished dialog.
/// </summary>
public class MissionFinishedDialog : UIController
{
	[Serializable]
	public class TaskView
	{
		public UIText label;
		public UIIndicator indicator;
	}

	public Animation animationController;
	public ResultsScreeen results;
	/// <summary>
	/// Static and assigned elsewhere; ViewDidAppear reads its TaskManager and identifier.
	/// </summary>
	public static Mission mission;

	public UIButton menuButton;
	public UIButton restart;
	public UIButton next;
	public TaskView[] taskViews;

	public float delay = 1.5f;
	// Use this for initialization
	void Start ()
	{
		menuButton.onClicked += HandleMenuButtononClicked;
		restart.onClicked += HandleRestartonClicked;
		next.onClicked += HandleNextonClicked;
	}

	void HandleNextonClicked (UIButton obj)
	{
		Finder.Find<MissionManager> ().PlayNext ();
		(rootControler as UIStatesController).Show ("InGame", false);
	}

	void HandleRestartonClicked (UIButton obj)
	{
		Finder.Find<MissionManager> ().Restart ();
		(rootControler as UIStatesController).Show ("InGame", false);
	}

	void HandleMenuButtononClicked (UIButton obj)
	{
		(rootControler as UIStatesController).Show ("MissionSelect", false);
	}

	public override void ViewDidAppear ()
	{
		animationController.Play ("MissionFinished");
		Finder.Find<SimpleCameraFollow> ().HoldPosition (true);

		// A one-shot timer removes itself and then reveals the results. The scale animations
		// stopped below stay still until then.
		Timer.Create (delay, false).onTimeUp += delegate(Timer obj) {
			obj.Remove ();
			DoScreen ();
		};
		results.enabled = false;

		TaskManager taskManager = mission.GetComponentInChildren<TaskManager>();
		for (int i = 0; i < taskViews.Length; i++) {
			// Slots beyond the mission's task count are hidden and blanked. With 2 tasks and 3
			// slots, only slots 0 and 1 show.
			if (i >= taskManager.tasks.Length) {
				taskViews[i].indicator.show = false;
				taskViews[i].indicator.SetState(0);
				taskViews[i].label.text = string.Empty;
				continue;
			}

			// Each task's state is read from PlayerPrefs under the mission identifier plus "_Task"
			// plus the index, defaulting to 0.
			string prefIdentifier = mission.identifier + "_Task" + i;
			int state = PlayerPrefs.GetInt(prefIdentifier, 0);
			taskViews[i].indicator.show = true;
			taskViews[i].indicator.SetState(state);
			taskViews[i].label.text = taskManager.tasks[i].description;
		}

		MissionManager missionManager = Finder.Find<MissionManager> ();
		// Next is disabled on the last mission: with 5 missions, currentMissionID 4 gives 4 >= 4.
		next.disable = missionManager.currentMissionID >= missionManager.missions.Count - 1;

		AspectedScaleAnimatin[] animatins = GetComponentsInChildren<AspectedScaleAnimatin>();

		foreach (AspectedScaleAnimatin a in animatins) {
			a.Stop ();
		}
	}

	void DoScreen ()
	{
		results.enabled = true;
		AspectedScaleAnimatin[] animatins = GetComponentsInChildren<AspectedScaleAnimatin>();
		foreach (AspectedScaleAnimatin a in animatins) {
			a.Play ();
		}
	}

	public override void ViewDidDisappear ()
	{
		Finder.Find<SimpleCameraFollow> ().HoldPosition (false);
	}
}
