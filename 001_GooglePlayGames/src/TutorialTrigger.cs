/*
 * Starts the linked tutorial step on trigger entry and stops it on exit, but only while the last
 * mission has no highscore; base OnEnter runs only in that case too.
 */
using UnityEngine;

public class TutorialTrigger : TriggerListener {

	const string TUTORIAL_MISSION_ID = "Mission01";
	public TutorialElement element;

	void OnEnable () {
	}

	public override void OnEnter (Trigger trigger, GameObject enteringGameObject)
	{
		if(MissionManager.Find().lastMission.highscores <= 0){
		base.OnEnter (trigger, enteringGameObject);
			element.PlayTutorial();
		}
	}

	public override void OnExit (Trigger hittingTrigger, GameObject objectHit)
	{
		if(MissionManager.Find().lastMission.highscores <= 0){
		element.StopTutorial();
		}
	}

}
