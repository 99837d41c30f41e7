/*
 * A task completed by letting a countdown of time seconds run out. Any incoming event restarts the
 * timer unless the task is already completed. When time is up, the task completes and its timer is
 * removed. The "{count}" placeholder in the description shows the whole seconds left.
 */
using UnityEngine;

public class TimerTask : Task 
{
	private const string COUNT_SYMBOL = "{count}";

	public float time=10;

	public bool resetOnConditionFail;

	public TaskCondition condition;

	private Timer timer;


	private void Awake()
	{
		descriptionReserve = string.Copy(description);
	}

	void HandleTimerOnTimeUp (Timer obj)
	{
		completed = true;

		taskProgress = 1;
		
		obj.Remove ();

		StatusChanged();
	}
	
	void FixedUpdate()
	{
		if (!timer)
		{
			return;
		}

		// The timer's update handler recomputes the pause flag with further checks for movement
		// and hero state.
		timer.isPaused = condition && condition.IsSaisfied();
		
		if (resetCondition && resetCondition.IsSaisfied())
		{
			Reset();
		}
	
		description = descriptionReserve.Replace (COUNT_SYMBOL, GetProgress());
	}

	public override void Reset()
	{
		if (timer)
		{
			taskProgress = 0;
			// Later resets restart the existing timer at time; only the first Reset creates the
			// timer and hooks its events.
			timer.SetTime(time);
		}
	
		else
		{
			timer = Timer.Create(time, false);

			timer.onUpdate += HandleonTimerUpdate;

			timer.comment = "timer task " + description;

			timer.onTimeUp += HandleTimerOnTimeUp;
		}

		failed = false;
		
		base.Reset();

		description = descriptionReserve.Replace (COUNT_SYMBOL, GetProgress());
	}

	void HandleonTimerUpdate (Timer obj)
	{
		var state = Finder.Find<HeroStateController>().GetActiveState().name;

		// Time does not run while the condition holds, movement is blocked or the hero is idle or dead.
		obj.isPaused = condition && condition.IsSaisfied() || !Movement.canMove || state == "Idle" || state == "Death";
	}


	void OnEnable()
	{		
		completed = false;
		
		Reset();
	}

	void OnDisable()
	{
	}


	public override void DoEvent()
	{
		if (completed)
		{
			return;
		}
		
		Reset();
		
		base.DoEvent ();
	}
	
	public override string GetProgress ()
	{
		var result = "0";

		if (timer)
		{
			// For example, time 10 and rate 0.35 give (int)6.5, which shows as 6.
			result = ((int)(time*(1-timer.rate))).ToString();
		}

		return result;
	}
}
