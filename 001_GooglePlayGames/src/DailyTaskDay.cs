/*
 * One tile of the daily streak: an indicator marks today, and a child view is shown once the day
 * is completed.
 */
using UnityEngine;

/// <summary>
/// Daily task day.
/// </summary>
public class DailyTaskDay : MonoBehaviour
{
	public UIIndicator indicator;
	public UIView completed;

	public void SetToday (bool val)
	{
		indicator.SetState (val ? 1 : 0);
	}

	public void SetCompleted (bool val)
	{
		completed.gameObject.SetActive (val);
	}

	public void Refresh ()
	{
		indicator.SetState (0);
		completed.show = false;
	}
}
