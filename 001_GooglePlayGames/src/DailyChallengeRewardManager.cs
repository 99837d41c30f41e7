/*
 * Tracks which day of a daily-challenge streak the player has reached and marks each day tile as
 * completed, today or pending. It reacts to the task controller's reset, available and completed
 * events. Awake reloads currentDay and nextDay from PlayerPrefs, Start paints the tiles, and
 * OnDestroy saves both values.
 */
using UnityEngine;

/// <summary>
/// Daily challenge reward manager.
/// </summary>
public class DailyChallengeRewardManager : MonoBehaviour
{
	public DailyTaskTimedController taskController;
	public DailyChelengeReward[] rewards;
	public DailyTaskDay[] days;

	public int currentDay;
	public int nextDay;

	void Save ()
	{
		PlayerPrefs.SetInt ("TaskRewardDay", currentDay);	
		PlayerPrefs.SetInt ("TaskRewardDayNext", nextDay);	
	}

	void Load ()
	{
		currentDay = PlayerPrefs.GetInt ("TaskRewardDay");
		nextDay = PlayerPrefs.GetInt ("TaskRewardDayNext");
	}

	void Awake ()
	{
		Load ();
		taskController.onReset += HandleDailyTaskTimedControlleronReset;
		taskController.onAvailable += HandleDailyTaskTimedControlleronAvailable;
		taskController.onCompleted += HandleDailyTaskTimedControlleronCompleted;
	}

	void Start ()
	{
		SetDay (currentDay);
	}

	void HandleDailyTaskTimedControlleronReset (DailyTaskTimedController obj)
	{
		currentDay = 0;
		nextDay = 0;
		SetDay (currentDay);
	}

	void HandleDailyTaskTimedControlleronAvailable (DailyTaskTimedController obj)
	{
		// A newly available task moves the streak to the day queued by the last completion. Both
		// values are then clamped to the last tile, so a streak past the end stays there.
		if (currentDay < nextDay) {
			currentDay = nextDay;
		}

		if (currentDay >= days.Length) {
			currentDay = (days.Length - 1);	
		}
		SetDay (currentDay);
	}

	void HandleDailyTaskTimedControlleronCompleted (DailyTaskTimedController obj)
	{
		SetDay (currentDay);
	
		// Completion only queues the next day; currentDay moves when the next task becomes
		// available. With 7 days, completing day 6 gives 7, which is clamped back to 6.
		nextDay = currentDay + 1;

		if (nextDay >= days.Length) {
			nextDay = (days.Length - 1);	
		}
	}

	void SetDay (int day)
	{
		// Days before the given day are completed. The day itself is today and counts as completed
		// only if the task is done. Later days are cleared.
		for (int i = 0; i < days.Length; i++) {
			if (i < day) {
				days [i].SetCompleted (true);
				days [i].SetToday (false);

			} else if (i == day) {
				days [i].SetToday (true);
				days [i].SetCompleted (taskController.isCompleted);
			} else {
				days [i].SetCompleted (false);
				days [i].SetToday (false);
			}
		}
	}

	void OnDestroy ()
	{
		Save ();
	}
}
