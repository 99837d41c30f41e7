/*
 * Sells clovers. When its currency confirms payment, it adds amount to the separate clover item
 * rather than to its own count. It then saves that item and runs the caller's callback once,
 * clearing it afterwards.
 */
using UnityEngine;
using System;

public class CloverShopItem : ConsumableShopItem
{
	public ConsumableShopItem clover;

	public override void Purchase (Action callback = null)
	{
		base.Purchase (callback);
	}

	protected override void PurchaseCallback ()
	{
		WalletHelper.FormOperation("Deposit",
		                           amount, 
		                           "Clover",
		                           "Purchase clover",
		                           "Purchase",
		                           name,
		                           "item purchase",
		                           "Success",
		                           string.Empty);

		clover.count += amount;
		clover.Save();
		if(purchasedCallback != null)
		{
			purchasedCallback();
			purchasedCallback = null;
		}
	}
}
