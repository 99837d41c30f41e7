using UnityEngine;

public class GroundLandEvent : TaskEvent 
{
	// Use this for initialization
	void Start () 
	{
		// Fires on every landing, filtered by the condition in OnEvent.
		Finder.Find<LegCollider>().onGroundEnter+=()=>
		{
			OnEvent();
		};
	}
}
