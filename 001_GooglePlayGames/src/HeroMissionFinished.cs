/*
 * Entered when a mission finishes. It sets win, makes the hero invincible and locks movement-state
 * changes. After time seconds a timer stops movement and restores both.
 */
using UnityEngine;

public class HeroMissionFinished : HeroState {

	public static bool win = false;

	public float time;
	
	// Use this for initialization
	void Start () {
		Finder.Find<MissionManager>().onMissionFinish += HandleonMissionFinish;
	
	}

	void HandleonMissionFinish (MissionManager obj)
	{
		controller.SetState(this);
	}

	public override void InitState ()
	{
		win = true;
		Timer.Create(time, false).onTimeUp += (obj) => {
			obj.Remove();

			Movement.canMove = false;
			Hero.Find().movementState.enableChange = true;
			Finder.Find<DamageController>().isInvinsible = false;
		};
		Finder.Find<DamageController>().isInvinsible = true;
		Hero.Find().movementState.enableChange = false;
		 base.InitState ();
	}

	public override void Finish ()
	{
		// win stays true until this state finishes, not merely until the timer fires.
		win = false;
		base.Finish ();
	}
}
