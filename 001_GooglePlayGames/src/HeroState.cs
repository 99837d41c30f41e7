/*
 * Base for the states run by HeroStateController. InitState announces the start and installs this
 * state's movement on the hero. UpdateState finishes once the movement reports it is done. Finish
 * raises the static event the controller uses to pick the next state.
 */
using UnityEngine;
using System;

public class HeroState : MonoBehaviour {

	public static event Action<HeroState> onStarted = (state) => {};
	public static event Action<HeroState> onFinished = (state) => {};

	public HeroStateController controller;
	public int priority = 1;
	public Movement movement;

	public Hero hero { 
		get { 
			return Finder.Find<Hero>();
		}
	}

	public virtual void InitState()
	{
		onStarted(this);
		if(movement)
		{
			hero.SetMovement(movement);
			movement.Init();
		}
	}
	
	public virtual void UpdateState(float deltaTime)
	{
		if(!movement.Move(deltaTime))
			Finish();
	}

	public virtual void InterruptState()
	{
	}
	
	public virtual void Finish()
	{
		onFinished(this);
	}
}
