/*
 * On onDie this becomes the active state and waits for the hero's next birth, which finishes it
 * and switches to defaultState; onDead or a mission start drops that wait. While active it holds
 * the time scale at 1 and moves the assigned movement; on entry it sets Movement.canMove to false.
 */
using UnityEngine;

public class HeroDeathState : HeroState
{
    public HeroState defaultState;
    public static int type;

    public enum Types
    {
        TouchObstacle = 0,
        FallFromEdge = 2,
        FallToWater = 3
    }

	void Awake()
	{
	    hero.onDie += (deadHero, deathType) =>
	    {
	        controller.SetState(this);
	        hero.onBorn += HandleHeroonBorn;
	    };

	    hero.onDead += obj => { hero.onBorn -= HandleHeroonBorn; };

		Finder.Find<MissionManager>().onMissionStart += a => {hero.onBorn -= HandleHeroonBorn;};
	}

	void HandleHeroonBorn (Hero obj)
	{
		Finish();
		controller.SetState(defaultState);
        hero.onBorn -= HandleHeroonBorn;

	}


	public override void InitState()
	{ 
        Time.timeScale = 1;
		base.InitState();
		Movement.canMove = false;
	}

	public override void UpdateState(float deltaTime)
	{
		Time.timeScale = 1;

		if (movement)
		{
			movement.Move(deltaTime);
		}
	}

	public override void InterruptState()
	{

	}
}
