/*
 * Forwards every Shield.onHitWithShield notification to OnEvent; the static subscription is
 * removed in OnDestroy.
 */
using UnityEngine;

public class HitWithShieldEvent : TaskEvent {

	void Start () 
	{
		Shield.onHitWithShield+=HandleShieldonHitWithShield;
	}

	void OnDestroy () 
	{
		Shield.onHitWithShield-=HandleShieldonHitWithShield;
	}

	void HandleShieldonHitWithShield (Shield obj)
	{
		OnEvent();
	}
}
