/*
 * Jump state entered on an up swipe. When its movement ends it finishes and switches to fallState.
 */
using UnityEngine;

public class HeroJumpState : HeroState {

	public HeroState fallState;

	// Use this for initialization
	void Start () {
		Finder.Find<SwipeControl>().onUpSwipe += () => {
			
			controller.SetState(this);
		};
	}

	public override void InitState ()
	{
		base.InitState ();
	}

	public override void Finish ()
	{
		base.Finish ();
		controller.SetState(fallState);
	}
}
