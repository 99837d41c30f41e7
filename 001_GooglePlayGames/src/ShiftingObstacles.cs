/*
 * Obstacle that, when entered while the hero is not alive (checked after the base Obstacle
 * handling), waits for the hero's next birth. The subscribed flag keeps repeated entries from
 * adding the handlers twice. onDead or onReset first just drops the handlers. On onBorn it clears
 * Movement.canMove, optionally forces the hero to newLine (mirrored to 2 - newLine when direction
 * is not positive), and optionally calls MoveBackProcessor.DoBack.
 */
using UnityEngine;

/// <summary>
/// This component shifts hero with respect to speed and properties
/// </summary>
public class ShiftingObstacles : Obstacle 
{
	private bool subscribed;
	public bool shiftLine;
	public int newLine = 1;
	public bool shiftBack = true;

	public override void OnEnter(Trigger hittingTrigger, GameObject objectHit)
	{
		base.OnEnter(hittingTrigger, objectHit);
		
		if(!Hero.Find().alive && !subscribed)
		{
			subscribed = true;
			Hero.Find().onBorn += OnBorn;
			Hero.Find().onDead += OnDead;
			Hero.Find().onReset += HandleonReset;
		}		
    }

	private void HandleonReset (Hero obj)
	{
		Unsubscribe();
	}

	private void OnDead(Hero hero)
	{
		Unsubscribe();
	}
	
	private void OnBorn(Hero h)
	{
		Unsubscribe();
		float speed = Hero.Find().movementState.speed;

		Movement.canMove = false;
		if (shiftLine)
        {
			Hero.Find().movement.ForceLine(Hero.Find().movementState.direction > 0 
			? newLine 
			: 2 - newLine);
	    }
		if (shiftBack)
		{
			MoveBackProcessor.DoBack();
		}
	}

	private void Unsubscribe()
	{
		subscribed = false;
		Hero.Find().onReset -= HandleonReset;
		Hero.Find().onBorn -= OnBorn;
		Hero.Find().onDead -= OnDead;
	}
}
