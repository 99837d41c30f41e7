/*
 * Sells coins. Once its currency confirms payment, it adds amount to the player's coin total and
 * saves it. It then runs the caller's callback a single time, clearing it after use. It replaces
 * the base sound and count handling rather than adding to them.
 */
using UnityEngine;
using System;

public class CoinsShopItem : ConsumableShopItem
{
	public ConsumableShopItem coinKeeper;

	protected override void PurchaseCallback()
	{
		WalletHelper.FormOperation("Deposite",
		                           amount, 
		                           "Coins",
		                           "Purchase", 
		                           "Purchase", 
		                           name,
		                           "coins purchase",
		                           "Success",
		                           string.Empty);

		PlayerData.coinsTotal += amount;
		PlayerData.Save();
		if(purchasedCallback != null)
		{
			purchasedCallback();
			purchasedCallback = null;
		}
	}

	public override void Purchase (Action callback = null)
	{
		base.Purchase (callback);
	}
}
