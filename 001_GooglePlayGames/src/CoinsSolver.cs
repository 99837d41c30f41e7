/*
 * Keeps this coin in the CoinPhysics list while it is enabled. When picked, it forwards to its
 * Trigger component as if its own object had touched it.
 */
using UnityEngine;

public class CoinsSolver : MonoBehaviour
{
	private Trigger trigger;
	public bool attractable = true;
	
	
	// Use this for initialization
	void Start ()
	{
		trigger = GetComponent<Trigger>();
	}
	
	void OnEnable()
	{
		CoinPhysics.RegisterCoin(this);
	}
	
	void OnDisable()
	{
		CoinPhysics.UnregisterCoin(this);
	}
	
	public void Pick()
	{
		trigger.OnDefaultTrigger(gameObject);
	}
}
