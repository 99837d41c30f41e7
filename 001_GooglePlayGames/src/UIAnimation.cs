/*
 * Base class for timer-driven view animations. Start creates a paused timer of duration seconds;
 * each tick computes progress and calls the overridable DoAnimation, and showing the view calls
 * Play to unpause it. When the timer runs out, the wrap mode decides whether to pause (Once), keep
 * going (Loop) or reverse direction (PingPong).
 */
using UnityEngine;

public class UIAnimation : MonoBehaviour 
{
	public UIView view;
	public bool animateOnShow = true;
	public float duration = 1.0f;
	public UIAnimationWrapMode mode = UIAnimationWrapMode.Once;
	protected float direction = 1;
	protected float progress;
	protected Timer animationTimer;

    void Start()
	{
		animationTimer = Timer.Create (duration, true);
		animationTimer.isPaused = true;
		animationTimer.OnTick += (timer, dt) => 
		{
			// With duration 2 and 0.5 seconds left this gives 0.75, or -0.75 while direction is
			// reversed.
			progress = (1.0f - timer.timeLeft / duration) * direction;
			DoAnimation (dt);
		};

		animationTimer.onTimeUp += HandleAnimationTimeronTimeUp;
		view.onShow += (a) => Play ();
	}

	void HandleAnimationTimeronTimeUp(Timer obj)
	{
		switch(mode)
		{
		case UIAnimationWrapMode.Once:
			Stop();
			break;
		case UIAnimationWrapMode.Loop:
			break;
		case UIAnimationWrapMode.PingPong:
			direction = -direction;
			break;
		}
	}

	public virtual void Play ()
	{
		// Draws the starting frame before the timer begins ticking.
		DoAnimation (0);
		animationTimer.isPaused = false;
	}

	public virtual void Stop ()
	{
		animationTimer.isPaused = true;
	}

	public virtual void ResetAnimation ()
	{
		animationTimer.SetTime (0.0f);
		DoAnimation (0);
	}

	protected virtual void DoAnimation (float delta)
	{
	}
}
