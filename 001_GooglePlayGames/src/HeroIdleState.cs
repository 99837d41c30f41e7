/*
 * Holds the hero still at each mission start for time seconds, then restores growth and movement
 * and finishes so that the next state takes over.
 */
using UnityEngine;

public class HeroIdleState : HeroState
{
	public float time = 1f;
	public float timeLeftToStartRun = 0.4f;
	public static bool isActive = false;
	private float timer = 1f;

	void Start()
	{
		// Each mission start finishes the active state and restarts the hero in this state.
		Finder.Find<MissionManager>().onMissionStart += (a) => {
			if(controller.GetActiveState())
				controller.GetActiveState().Finish();
			controller.SetStateAsInitial(this);
		};
	}

	public override void InitState()
	{
		timer = time;
		Movement.canMove = false;
		canMove = false;
	}

	public override void Finish()
	{
		Movement.canMove = true;
		
		base.Finish();
	}

	public static bool canMove;

	void FixedUpdate()
	{
		if(controller.GetActiveState() == this && isActive)
		{
			SpeedCurve.growScale = 0f; //no move progress 
			if(hero.alive)
			{
				timer -= Time.deltaTime;
				
				// OnStartRun fires on every fixed step from here until the timer ends; with time 1
				// and timeLeftToStartRun 0.4 that covers the last 0.4 seconds.
				if(timer <= timeLeftToStartRun)
				{
					EventDispatcher.CallEvent("OnStartRun", this);
				}
				
				if(timer <= 0f)
				{
					SpeedCurve.growScale = 1f;
					Finish();
				}
			}
		}
	}
}
