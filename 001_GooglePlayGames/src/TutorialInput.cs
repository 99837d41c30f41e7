/*
 * Turns the swipe control object off while this mission runs without a highscore, on for each
 * tutorial step's play and off again on its stop, and back on when the mission ends.
 */
using UnityEngine;

public class TutorialInput : MonoBehaviour , IMissionListener {

	public Mission mission;

	SwipeControl swipeControl;
	void Start () {
		mission.AddListener(this);
		swipeControl = Finder.Find<SwipeControl>();
		EventDispatcher.RegisterEvent(TutorialElement.ON_PLAY, this, (object a) => swipeControl.gameObject.SetActive(true));
		// Steps also stop on every birth and reset; input stays off only while this mission runs unwon.
		EventDispatcher.RegisterEvent(TutorialElement.ON_STOP, this, (object a) => swipeControl.gameObject.SetActive(MissionManager.Find().activeMission != mission || mission.highscores > 0));
	}

	#region IMissionListener implementation
	public void OnMissionEnded (Mission sender, bool success)
	{
		swipeControl.gameObject.SetActive(true);
	}

	public void OnMissionStart (Mission sender)
	{
		// Example: highscores 0 hides input at start; any positive highscore leaves it active.
		swipeControl.gameObject.SetActive(mission.highscores > 0);
	}

	public void OnMisssionUpdate (Mission sender, float deltaTime)
	{
	}
	#endregion
}
