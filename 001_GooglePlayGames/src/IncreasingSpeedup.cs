/*
 * Bonus is read from the curve at a time that grows by one frame's delta per StartSpeedup call;
 * Reset sets that time back to zero.
 */
using UnityEngine;

public class IncreasingSpeedup : SpeedBase {

	public AnimationCurve curve;

	private float speedFactor;
	private float time;

    public override void Reset()
    {
        time = 0;
    }

	public override void StartSpeedup()
	{
		time += Time.deltaTime;
	}

	public override float GetSpeedBonus()
	{
		return curve.Evaluate(time);
	}
}
