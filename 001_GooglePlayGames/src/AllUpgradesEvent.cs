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
			// An item counts as maxed from maxLevel-1 on, so level 4 with maxLevel 5 already
			// passes.
			result &= up.level >= up.maxLevel-1;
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
