/*
 * Running state that ends as soon as the legs leave the ground and then switches to fallState.
 */
using UnityEngine;

public class HeroRun : HeroState {

	public LegCollider legCollider;
	public HeroState fallState;

	public override void InitState ()
	{
		SpeedCurve.growScale = Mathf.Max(SpeedCurve.growScale, 1f); // a speed-up keeps its scale
		base.InitState ();
	}
	
	public override void UpdateState (float deltaTime)
	{
		base.UpdateState (deltaTime);
		if(!legCollider.isGrounded)
			Finish();
	}

	public override void Finish ()
	{
		base.Finish ();
		// Runs after base.Finish, so fallState competes with whatever state the controller has
		// just resumed.
		controller.SetState(fallState);
	}
}
