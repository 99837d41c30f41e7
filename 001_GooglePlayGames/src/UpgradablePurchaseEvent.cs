/*
 * Advances the task on each upgrade of the linked item, skipping OnEvent's active and condition
 * checks.
 */
using UnityEngine;

public class UpgradablePurchaseEvent : TaskEvent 
{
	public UpgradeableShopItem item;
	// Use this for initialization
	void Start () 
	{
		item.onUpgrade+= delegate(UpgradeableShopItem shopItem) 
        {
            
			task.DoEvent();
		};
}
}
