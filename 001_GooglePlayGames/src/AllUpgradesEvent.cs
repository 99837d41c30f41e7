using UnityEngine;

public class AllUpgradesEvent : TaskEvent 
{
	public UpgradeableShopItem[] upgradables;

	void Start () 
	{
		// Each listed item reports upgrades here; an empty array makes the check below pass on the
		// first upgrade that never arrives.
		foreach (var up in upgradables)
		{
			up.onUpgrade += OnUpgrade;
		}
	}

	void OnUpgrade (UpgradeableShopItem upgradeableShopItem)
	{
		bool result = true;

		foreach (var up in upgradables) 
		{
			// An item counts as maxed at maxLevel, e.g. level 5 of 5.
			result &= up.level >= up.maxLevel;
		}

		if (result)
		{
			// Calls the task directly, so the event's condition and active state are not checked.
			task.DoEvent ();
		}
	}

	void Update () 
	{
	
	}
}
