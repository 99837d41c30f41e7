/*
 * Two task conditions that track buffs through the BUFF_APPLY and BUFF_REMOVE events, registered
 * in Start, where the sender is the Buff. ActiveBuffCountCondition counts applied buffs whose
 * names are in its fixed list and is satisfied once that count reaches count. BuffActiveCondition
 * follows one named buff.
 */
using UnityEngine;
using System;
using System.Linq;


public class ActiveBuffCountCondition : TaskCondition
{
    public int count;
    private int buffsCount = 0;

	private string[] names = new string[]
	{
		"2x Coins Buff",
		"2x Distance Buff",
		"Magnet Buff",
		"Shield Buff",
	};
	
	void Start()
	{
		EventDispatcher.RegisterEvent("BUFF_APPLY", this, (sender) =>
		{
			if (names.Contains((sender as Buff).name))
			{
				buffsCount++;
			}
		});
		EventDispatcher.RegisterEvent("BUFF_REMOVE", this, (sender) =>
		{
			if (names.Contains((sender as Buff).name))
			{
				buffsCount--;
				// The counter is clamped at zero, so a removal with no matching apply cannot drive
				// it negative.
				if (buffsCount < 0) buffsCount = 0;
			}
		});
	}
	
	public override bool IsSaisfied()
	{
		return buffsCount >= count;
	}
}

public class BuffActiveCondition : TaskCondition
{
	private bool isActive = false;
	public string buffName = string.Empty;
	
	void Start()
	{
		EventDispatcher.RegisterEvent("BUFF_APPLY", this, (sender) =>
		{
			if ((sender as Buff).name == buffName)
			{
				isActive = true;
			}
		});
		EventDispatcher.RegisterEvent("BUFF_REMOVE", this, (sender) =>
		{
			if ((sender as Buff).name == buffName)
			{
				isActive = false;
			}
		});
	}
	
	
	public override bool IsSaisfied()
	{
		return isActive;
	}
	
}
