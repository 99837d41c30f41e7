/*
 * Runs a chase mission. On start, a chaser is spawned initialiDistance away from the hero. Each
 * update where movement is allowed, the gap grows by distanceIncrease per second, and every hit or
 * speed-curve time shift cuts it by distanceDecrease. The mission fails when the gap falls to
 * loseDistance or the hero dies, and succeeds once the gap reaches winDistance.
 */
using UnityEngine;

public class EscapeMission : MissionBehaviour
{
	public Chaser chaserPrefab;

	private Hero hero;

	private Chaser chaser;

	public float initialiDistance = 5;

	public float winDistance = 10;

	public float loseDistance = 2;

	public float distanceIncrease = 0.5f;

	public float distanceDecrease = 2;

	protected override void Init ()
	{
		base.Init ();
	}

	public override void OnMissionEnded (Mission sender, bool success)
	{
		// Detaches the handlers before the chaser is removed and cleared, since both hit handlers
		// dereference chaser.
		Unsubscribe();

		chaser.Remove();

		chaser = null;
	}

	public override void OnMissionStart (Mission sender)
	{
		hero = Hero.Find();

		Subscribe();

		chaser = chaserPrefab.Instantiate(hero, initialiDistance);

		chaser.distanceToPlayer = initialiDistance;
	}

	void Subscribe()
	{
		hero.onDead+= HandleOnDie;

		hero.onHit += HandleHeroOnHit;

		hero.GetComponent<SpeedCurve>().onTimeShifted += HandleOnTimeShifted;
	}

	void HandleOnTimeShifted (SpeedCurve obj)
	{
		chaser.distanceToPlayer -= distanceDecrease;
	}

	void Unsubscribe()
	{
		hero.onDead-= HandleOnDie;

		hero.onHit -= HandleHeroOnHit;

		hero.GetComponent<SpeedCurve>().onTimeShifted -= HandleOnTimeShifted;
	}

	void HandleHeroOnHit (Hero obj)
	{
		chaser.distanceToPlayer -= distanceDecrease;
	}

	void HandleOnDie (Hero arg1)
	{
		mission.EndMission(false);
	}

	public override void OnMisssionUpdate (Mission sender, float deltaTime)
	{
		// The chaser waits while the hero can't move: dead with Save Me offered, or off the run.
		if (!Movement.canMove) return;

		chaser.distanceToPlayer += distanceIncrease * deltaTime;

		chaser.UpdateChaser(deltaTime);

		if (chaser.distanceToPlayer <=loseDistance)
		{
			mission.EndMission(false);
		}

		else if (chaser.distanceToPlayer >= winDistance)
		{
			mission.EndMission(true);
		}
	}
}
