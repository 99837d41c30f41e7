/*
 * Advances its movement at double speed; on finishing it falls and adds distanceShift to run's
 * distance.
 */
using UnityEngine;

public class RampJump : HeroState {

	public HeroState fallState;
	public CurveRun run;
	public float distanceShift = 4f;

	public override void Finish ()
	{
		base.Finish ();

		controller.SetState(fallState);
		run.distance += distanceShift;
	}

	public override void UpdateState (float deltaTime)
	{
		if(!movement.Move(deltaTime * 2f))
			Finish();
	}
}
