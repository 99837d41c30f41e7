/*
 * Replaces death with a scripted rewind while the mission has no highscore: at mission start the
 * hero is made invulnerable and boost is disabled, and a hit plays a death state, then sends the
 * hero backwards. The run distance saved when a tutorial step starts is written back after the
 * rewind; mission end undoes the invulnerability, boost and hit handler.
 */
using UnityEngine;
using System.Linq;

public class TutorialDeathPrevent : MonoBehaviour, IMissionListener {
	const float DEATH_TIME = 1;
	public Mission mission;
	protected float distance;
	protected float speed;
	protected float score;
	protected bool hited;

	void Start () {
		// Registers only for a mission with no highscore; OnMissionStart checks again and removes
		// the listener once a highscore exists.
		if(mission.highscores <= 0){
			mission.AddListener(this);
			EventDispatcher.RegisterEvent("onTutorialPlay", this, onTutorialPlay);
		}
	}

	void onTutorialPlay (object sender)
	{
		SaveState();
	}
	#region IMissionListener implementation
	public void OnMissionStart (Mission sender)
	{
		if(mission.highscores >0){
			mission.RemoveListener(this);
			return;
		}
		BoostBuff.enableBuff = false;
		Hero.Find().damageCtrl.isInvinsible = true;
		Hero.Find().onHit += HandleonHit;
	}
	
	public void OnMisssionUpdate (Mission sender, float deltaTime)
	{
	}
	
	public void OnMissionEnded (Mission sender, bool success)
	{
		BoostBuff.enableBuff = true;
		Hero.Find().damageCtrl.isInvinsible = false;
		Hero.Find().onHit -= HandleonHit;
	}
	#endregion

	void HandleonHit (Hero obj)
	{
		// Ignores further hits until the first DEATH_TIME timer clears the flag.
		if(hited) return;
		hited = true;
		PlayDeath();
	}

	/// <summary>
	/// Stops movement, plays the death state for DEATH_TIME, then restores input and pushes the hero
	/// back at speed -10 for another DEATH_TIME (into the step before the hit, which plays again).
	/// </summary>
	void PlayDeath(){
		Movement.canMove = false;
		HeroStateController stateCtrl = Finder.Find<HeroStateController>();
		stateCtrl.SetState(stateCtrl.heroStates.FirstOrDefault(e => e.name == "DeathTutorial"));
		// Captured so input returns to its earlier value, such as None during a blocked step,
		// instead of to All.
		MoveTypes mType = SwipeControl.move;
		SwipeControl.move = MoveTypes.None;
		Timer.Create(DEATH_TIME, false).onTimeUp += (Timer obj) => {
			hited = false;
			obj.Remove();
			Movement.canMove = true;
			SwipeControl.move = mType;
			// SpeedCurve stays off while the speed is -10 and is turned back on by the second
			// timer.
			Finder.Find<SpeedCurve>().enabled = false;
			Hero.Find().movement.speed = -10;
			stateCtrl.SetState(stateCtrl.heroStates.FirstOrDefault(e => e.name == "StateChanger"));
			Timer.Create(DEATH_TIME, false).onTimeUp += (Timer t) => {
				t.Remove();
				Finder.Find<SpeedCurve>().enabled = true;
				// Restores the distance from the last onTutorialPlay, discarding what was gained
				// or lost since then.
				PlayerStatistics.Find().distanceInRun = score;
			};
		};
	}
	protected void SaveState(){
		distance = Hero.Find().movement.distance;
		speed = Hero.Find().movement.speed;
		score = PlayerStatistics.Find ().distanceInRun;
	}

}
