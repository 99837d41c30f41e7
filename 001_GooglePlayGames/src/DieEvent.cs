using UnityEngine;

public class DieEvent : TaskEvent {

	// Use this for initialization
	void Start () {
		// Counts every death of the hero through the condition check.
		Hero.Find().onDie+=HandleoOnDie;
	}

	void HandleoOnDie (Hero arg1, int arg2)
	{
		OnEvent();
	}

}
