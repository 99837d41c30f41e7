/*
 * A shield object. Touching an Obstacle removes it, raises onHitWithShield and onHit, and destroys
 * the shield. The hero's death also destroys it, after raising onHitWithShield.
 */
using System;
using UnityEngine;

public class Shield : MonoBehaviour 
{
	public event Action onHit = () => {};

	public static event Action<Shield> onHitWithShield = a => {};

	void Start(){
		Hero.Find().onDie += HandleonDie;
	}

	void OnDestroy(){
		Hero.Find().onDie -= HandleonDie;
	}

	void HandleonDie (Hero arg1, int arg2)
	{
		Hero.Find().onDie -= HandleonDie;
		onHitWithShield(this);
		Destroy (gameObject);
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag != "Obstacle")
			return;
		// Marks the shield buff's removal as coming from a hit.
		ShieldBuff.selfRemove = true;
		onHitWithShield(this);
		onHit();
		
		other.SendMessageUpwards("Remove");
		
		Destroy(gameObject);
	}

}
