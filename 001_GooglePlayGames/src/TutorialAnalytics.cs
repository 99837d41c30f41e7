/*
 * Reports tutorial analytics while the mission has no highscore: a start event on the hero's first
 * birth, a progress event with mission progress and elapsed time on each block change, and a
 * finish or cancel event when the mission ends. A mission that already has a highscore removes
 * this listener at start.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialAnalytics : MonoBehaviour, IMissionListener {

	public Mission mission;

	bool countTime = false;
	public float time = 0;
	void Awake () {
		mission.AddListener(this);
	}

	#region IMissionListener implementation
	public void OnMissionStart (Mission sender)
	{
		if(mission.highscores >0){
			mission.RemoveListener(this);
			return;
		}
			Hero.Find().movementState.onBlockChange += MovementStateOnBlockChange;
		time = 0;
		// The handler removes itself, so only the first birth after mission start sends
		// TutorialStart and starts the clock.
		Hero.Find().onBorn += OnOnBorn;
	}

	void MovementStateOnBlockChange (MovementState movementState, Block block, Block arg3)
	{
		float progress = mission.progress.GetProgress();

		Dictionary<string ,double> passingValues = new Dictionary<string, double>{{"progress", progress},{"time", time}};
		EventDispatcher.CallEvent(AnalitycsEvents.TutorialProgress.ToString(), passingValues);
	}

	void OnOnBorn (Hero hero)
	{
		Hero.Find().onBorn -= OnOnBorn;
		time = 0;
		countTime = true;
		EventDispatcher.CallEvent(AnalitycsEvents.TutorialStart.ToString(), this);
	}

	public void OnMisssionUpdate (Mission sender, float deltaTime)
	{
		if(countTime){
			// Scaled by timeScale, so time slowed by a tutorial pause counts less and a full pause
			// adds nothing.
			time += deltaTime*Time.timeScale;
		}
	}

	public void OnMissionEnded (Mission sender, bool success)
	{
		Hero.Find().movementState.onBlockChange -= MovementStateOnBlockChange;
		countTime = false;
		time = 0;
		EventDispatcher.CallEvent(success ? AnalitycsEvents.TutorialFinish.ToString() : AnalitycsEvents.TutorialCancel.ToString(), null);
	}
	#endregion
}
