/*
 * Satisfied once the linked consumable's count reaches count, for example 3 of 3.
 */
using UnityEngine;

public class ItemCounRequirement : TaskRequirement 
{
	public ConsumableShopItem item;

	public int count;

	public override bool IsSatisfied ()
	{
		return item.count >= count;
	}
}
