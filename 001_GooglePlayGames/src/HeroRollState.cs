/*
 * Roll state driven by swipes. A down swipe enters through fallBeforeRollState, and a left or
 * right swipe ends a roll in progress.
 */
using UnityEngine;

public class HeroRollState : HeroState {

	public float startDelay = 1f;
	public float duration = 1f;
	public HeroState fallBeforeRollState;
	public LegCollider legCollider;

	private float durationTimer;

	// Use this for initialization
	void Start () {
		Finder.Find<SwipeControl>().onDownSwipe += TrySetState;
        Finder.Find<SwipeControl>().onLeftSwipe += HandleonInteruptSwipe;
        Finder.Find<SwipeControl>().onRightSwipe += HandleonInteruptSwipe;
	}

    void HandleonInteruptSwipe ()
    {
        if (controller.activeState == this)
            InterruptState();
    }

	void TrySetState()
	{
		if(controller.activeState != this)
			controller.SetState(fallBeforeRollState);
	}

	public override void InitState ()
	{
		// Range(0, 10000) yields 0 to 9999, so randomRoll becomes 0 or 1 with near-even odds.
		MechanimController.randomRoll = UnityEngine.Random.Range(0, 10000) % 2;
		durationTimer = duration;
		base.InitState ();
	}

	public override void UpdateState (float deltaTime)
	{
		base.UpdateState (deltaTime);
		// The timer is decremented on every call because it is evaluated first; the roll ends
		// after duration seconds or once the legs leave the ground.
		if((durationTimer -= deltaTime) <= 0f || !legCollider.isGrounded)
			Finish();
	}

	public override void InterruptState ()
	{
		Finish ();
	}
}
