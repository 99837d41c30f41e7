/*
 * Advances the task when a mission finishes successfully and the manager's last mission has
 * identifier missionID.
 */
using UnityEngine;

public class MissionCompleteEvent : TaskEvent
{
	public string missionID;
	// Use this for initialization
	void Start () 
	{
		MissionManager.Find().onMissionFinishResult+=(arg1,arg2)=>
		{
			if (arg2)
			{
				if(arg1.lastMission.identifier == missionID)
				{
					task.DoEvent();
				}
			}
		};
	}
}
