/*
 * Blocks swipe input during the tutorial mission until its PlayerPrefs done flag is set, counting
 * steps through the onTutorialPlay and onTutorialStop events. Each step's play lowers `left`; on
 * each stop, input stays off while steps remain and all moves return once the count reaches zero.
 */
using UnityEngine;

public class InputBlock : MonoBehaviour, IMissionListener{
	const string TUTORIAL_MISSION_ID = "Mission0";
	public Mission mission;
	public int tutorialElemetsCount = 0;

	int left = 0;
	/// <summary>
	/// GetInt returns 0 for a missing key, so an unset flag also counts as not done.
	/// </summary>
	void Awake(){
		if(PlayerPrefs.GetInt(TUTORIAL_MISSION_ID + "_Done") == 0)
			mission.AddListener(this);
	}



	void HandleTutorialElementonStop(object sender)
	{
		// Example: with 3 elements, the third play leaves 0, so that step's stop turns all moves
		// back on.
		if(left > 0)
			SwipeControl.move = MoveTypes.None;
		else
			SwipeControl.move = MoveTypes.All;
	}

	void HandleTutorialElementonPlay(object sender)
	{
		left --;
	}

	#region IMissionListener implementation
	public void OnMissionStart (Mission sender)
	{
		EventDispatcher.RegisterEvent("onTutorialPlay", this, HandleTutorialElementonPlay);
		EventDispatcher.RegisterEvent("onTutorialStop", this, HandleTutorialElementonStop);
		// Reset at start and end so a replayed mission counts down from the full element count
		// again.
		left = tutorialElemetsCount;
		if(PlayerPrefs.GetInt(TUTORIAL_MISSION_ID + "_Done") == 0 && left > 0){
			SwipeControl.move = MoveTypes.None;
		}
	}

	public void OnMisssionUpdate (Mission sender, float deltaTime)
	{
	}

	public void OnMissionEnded (Mission sender, bool success)
	{
		left = tutorialElemetsCount;

	}
	#endregion
}
