/*
 * Shows the daily task screen: overall completion, per-part progress, the reward day and two
 * countdowns. It reads the task controller and the reward manager when it appears and on
 * controller events. It rewrites the countdown texts every frame while they are shown.
 */
using UnityEngine;

/// <summary>
/// Daily challenge view.
/// </summary>
public class DailyChallengeView : UIController
{
	public DailyTaskTimedController taskController;
	public DailyChallengeRewardManager reward;
	public UIIndicator dailyTaskCompleteState;
	public UIText timeLeft;
	public UIIndicator[] progressIndicators;
	public UIIndicator daily;
	public UIText toReset;
	void Awake ()
	{
		if (!taskController) {
			taskController = Finder.Find<DailyTaskTimedController> ();
		}
		taskController.onCompleted += HandleDailyTaskTimedControlleronCompleted;
		taskController.onReset += HandleDailyTaskTimedControlleronReset;
	}

	void HandleDailyTaskTimedControlleronCompleted (DailyTaskTimedController obj)
	{
		dailyTaskCompleteState.SetState (1);
		// The daily indicator's state index is the reward manager's queued next day.
		daily.SetState (reward.nextDay);
	}

	void HandleDailyTaskTimedControlleronReset (DailyTaskTimedController obj)
	{
		dailyTaskCompleteState.SetState (0);
	}


	public override void ViewDidAppear ()
	{
		base.ViewDidAppear ();

		if (!taskController) {
			return;
		}
		dailyTaskCompleteState.SetState (taskController.isCompleted ? 1 : 0);

		if (!taskController.isCompleted) {
			// Part indicators are refreshed only while the task is unfinished. completedParts
			// needs at least as many entries as progressIndicators.
			for (int i = 0; i < progressIndicators.Length; i++) {
				progressIndicators [i].SetState (taskController.completedParts [i] ? 1 : 0);	
			}
		}
		daily.SetState (reward.nextDay);
	}

	void Update ()
	{
		if (timeLeft.show) {
			System.TimeSpan timeToWait = taskController.nextTime - System.DateTime.Now;
			// Remove(8) keeps the first eight characters of the TimeSpan text. For example,
			// 03:12:45.1234567 becomes 03:12:45.
			timeLeft.text = timeToWait.ToString ().Remove (8);
		}

		if (toReset.show) {
			
			System.TimeSpan timeToWait = taskController.critical - System.DateTime.Now;
			toReset.text = timeToWait.ToString ().Remove (8);
		}
	}
}
