/*
 * Hands control straight to state and finishes itself, without running base InitState.
 */
using UnityEngine;

public class HeroTransitionState : HeroState {
	
	public HeroState state;
	
	public override void InitState ()
	{
		controller.SetState(state);
		Finish();
	}
}
