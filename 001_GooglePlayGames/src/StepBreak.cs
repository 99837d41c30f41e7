/*
 * Each Break lowers the factor by 1 divided by the speedup's bonus times stepBreak, and the result
 * is clamped to 0..1; Reset restores 1. Example: bonus 2 and stepBreak 5 take off 0.1 per break.
 */
using UnityEngine;

public class StepBreak : BreakBase {
    
    public float time;
	public float stepBreak;

	public AnimationCurve curve;

	private float breakFactor;

	private Timer timer;

	public override void Break()
	{
		float speedBonus = starter.activeSpeedup.GetSpeedBonus();

		breakFactor -= 1 / speedBonus / stepBreak;
	}

	public override float GetBreakFactor()
	{
		return Mathf .Clamp01(breakFactor);
    }

	public override void Reset()
	{
	    breakFactor = 1f;
	}
}
