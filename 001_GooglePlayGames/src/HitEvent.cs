using UnityEngine;

public class HitEvent : TaskEvent {

	// Use this for initialization
	void Start () {
		// Counts every hit on the hero.
		Hero.Find().onHit+=HandleOnHit;
	}

	void HandleOnHit (Hero obj)
	{
		OnEvent();
	}

}
