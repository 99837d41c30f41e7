/*
 * Runs the inherited input each time a hero state starts whose name equals stateName; it
 * unsubscribes on destroy.
 */
using UnityEngine;

public class StateChangeInput : BaseInput {

    public string stateName;

	// Use this for initialization
	void Start ()
	{
		HeroState.onStarted += HandleHeroStateonStarted;
	}

	void OnDestroy ()
	{
		HeroState.onStarted -= HandleHeroStateonStarted;
	}

	void HandleHeroStateonStarted (HeroState obj)
	{
		if (obj.name == stateName)
		{
			ProcessInput();
		}
	}
}
