/*
 * High jump on a CurveJump movement, re-initialised with true; when it finishes it resets
 * randomJump and falls.
 */
using UnityEngine;

public class HighJump : HeroState {

	public HeroState fallState;



	public override void Finish ()
	{
		MechanimController.randomJump = 0;
		base.Finish ();
		controller.SetState(fallState);
	}

	public override void InitState ()
	{
		base.InitState();
		movement.Init(true);
	}

	public override void UpdateState (float deltaTime)
	{
		var curveMove = movement as CurveJump;
		if(!curveMove.Move(deltaTime))
			Finish();
	}
}
