/*
 * Forwards the start of any hero state whose name equals stateName to OnEvent, through the static
 * HeroState.onStarted event.
 */
using UnityEngine;

public class StateEnterEvent : TaskEvent 
{
	public string stateName = string.Empty;

    void Start()
    {
        HeroState.onStarted += HandleHeroStateOnStarted;   
    }

    void OnDestroy()
    {
        HeroState.onStarted -= HandleHeroStateOnStarted;
    }

	void HandleHeroStateOnStarted (HeroState obj)
	{
		if (stateName == obj.name)
		{
			OnEvent();
		}
		
	}
}
