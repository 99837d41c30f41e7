/*
 * Reset puts the factor back to 1, removes any previous timers, and schedules a brake after
 * waitingTime; Break starts one at once. A brake follows the curve at the fraction of time
 * elapsed, then drops the factor to 0. Example: with time 2 and 0.5 seconds left, the curve is
 * read at 0.75.
 */
using UnityEngine;

public class TimeBreak : BreakBase {

	public float waitingTime;
    public float time;
	public AnimationCurve curve;

	private Timer waitTimer;
    private Timer breakTimer;

	private float breakFactor;

	public override void Break()
	{
		DoBreak();

	}

	void DoBreak()
	{
		breakTimer = Timer.Create(time, false);
		breakTimer.OnTick += (arg1, arg2) => { breakFactor = curve.Evaluate(1 - arg1.timeLeft / time); };
		breakTimer.onTimeUp += (a) => { breakFactor = 0f; breakTimer.Remove(); };
	
	}

	public override void Reset()
	{
		if (breakTimer)
		{
		breakTimer.Remove();
		}

	    breakFactor = 1;
		if (waitTimer)
		waitTimer.Remove();

		waitTimer = Timer.Create(waitingTime, false);
        
		waitTimer.onTimeUp += (a) => { DoBreak(); a.Remove(); };
	}

	public override float GetBreakFactor()
	{
		return Mathf.Clamp01 (breakFactor);
	}
}
