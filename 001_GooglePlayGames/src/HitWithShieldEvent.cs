using UnityEngine;

public class HitWithShieldEvent : TaskEvent {

	void Start () 
	{
		// Static event, so this handler stays attached after the component is destroyed.
		Shield.onHitWithShield+=HandleShieldonHitWithShield;
	}

	void HandleShieldonHitWithShield (Shield obj)
	{
		OnEvent();
	}
}
