/*
 * Forwards each "SaveMe.Use" dispatch to OnEvent and ignores its payload.
 */
using UnityEngine;

public class SaveMeEvent : TaskEvent 
{

	// Use this for initialization
	void Start () 
	{
		EventDispatcher.RegisterEvent("SaveMe.Use",this, HandleSaveMeOnUse);
	}

	void HandleSaveMeOnUse (object obj)
	{
		OnEvent();
	}
}
