/*
 * A coin pickup that only raises the COIN_PICK event, which MagnetBuff listens for. It does not
 * call the base handler.
 */
using System;
using UnityEngine;

public class Coin : Item 
{
	public static event Action<Coin> onPick = coin => {};

	public override void OnHeroPicked(Hero hero)
	{
		EventDispatcher.CallEvent("COIN_PICK",this);
	}
}
