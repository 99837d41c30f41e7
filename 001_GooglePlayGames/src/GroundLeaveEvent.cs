using UnityEngine;

public class GroundLeaveEvent : TaskEvent 
{

	// Use this for initialization
	void Start () {
		// Fires on every take-off, filtered by the condition in OnEvent.
		Finder.Find<LegCollider>().onGroundLeave+=()=>
		{
			OnEvent();
		};
	}
}
