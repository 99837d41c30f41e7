/*
 * Satisfied once the linked upgradeable item reaches level, which defaults to 1.
 */
using UnityEngine;

public class PowerupLevelRequirement : TaskRequirement 
{
	public UpgradeableShopItem powerupItem;

	public int level = 1;

	public override bool IsSatisfied ()
	{
		return powerupItem.level >= level; 
	}
}
