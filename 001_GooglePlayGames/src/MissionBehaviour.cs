/*
 * Base for mission logic: Start registers it as a listener of its mission and then calls Init, and
 * subclasses override the start, update and end hooks, which are empty here.
 */
using UnityEngine;

public class MissionBehaviour : MonoBehaviour, IMissionListener 
{
	public Mission mission;

	void Start () 
	{
		mission.AddListener(this);

		Init ();
	}

	protected virtual void Init()
	{
		
	}

	public virtual void OnMissionStart (Mission sender)
	{
		
	}


	public virtual void OnMisssionUpdate (Mission sender, float deltaTime)
	{
		
	}

	public virtual void OnMissionEnded (Mission sender, bool success)
	{
		
	}
}
