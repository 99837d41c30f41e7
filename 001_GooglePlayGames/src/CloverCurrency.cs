/*
 * Charges a shop item's price in clovers and reports each step to analytics and the wallet log.
 * The clover balance is the count of a separate consumable item. Spend checks that balance and
 * deducts at once when it is enough. Otherwise it may show an offer dialog and try again when the
 * dialog closes. DoPurchase ends both paths: it emits the finished event and runs the stored
 * callback only on success. The shortfall and the suggested pack reach the dialog through
 * CurrencyDialogHelper's static fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CloverCurrency : Currency {

	/// <summary>
	/// Holds the balance: its count is what CanSpend, GetDifference and the deduction work against.
	/// </summary>
	public ConsumableShopItem cloverItem;

	public int price;
	public UIDialog notEnoughDialog;
	public bool offerIfNeedMore;
	public CurrencyPackManager currencyPacks;
	private Action callback;

	/// <summary>
	/// The shop item on the same GameObject, found in Awake; it only adds its count or level to the
	/// analytics data.
	/// </summary>
	private ShopItemBase item;
	void Awake()
	{
		item = GetComponent<ShopItemBase>();
	}
	
	/// <summary>
	/// The amount this currency reports and accepts is the price, not the clover balance.
	/// </summary>
	public override float GetAmount ()
	{
		return price;
	}
	
	public override void SetAmount (int amount)
	{
		this.price = amount;
	}
	
	public override bool CanSpend ()
	{
		return cloverItem.count >= price;
	}
	
	/// <summary>
	/// With too few clovers and no enabled offer dialog, nothing is deducted, no finished event is
	/// sent and the callback never runs.
	/// </summary>
	public override void Spend (Action callback)
	{
		var _data = new Dictionary<string, string>();
		_data.Add("item", name);
		if(item is ConsumableShopItem)
		{
			_data.Add("count", (item as ConsumableShopItem).count.ToString());
		}
		else if(item is UpgradeableShopItem)
		{
			_data.Add("level", (item as UpgradeableShopItem).level.ToString());
		}
		
		_data.Add("currency", "Clover");
		_data.Add("price", price.ToString());
		
		EventDispatcher.CallEvent(AnalitycsEvents.InGamePurchaseStarted.ToString(), _data);
		
		// Kept so that DoPurchase can run it, possibly later from HandleOfferOnClose.
		this.callback = callback;
		if(CanSpend())
		{
			WalletHelper.FormOperation("Withrow",
			                           price, 
			                           "Clover",
			                           "Purchase item " + name,
			                           "Purchase",
			                           name,
			                           "item purchase",
			                           "Success",
			                           string.Empty);
			
			// Deducts through the clover item's Use, which needs enough count and either useSelf
			// or a buff that is neither applied nor on cooldown.
			cloverItem.Use(price);
			DoPurchase(true);
		}
		else if(offerIfNeedMore && notEnoughDialog)
		{
			WalletHelper.FormOperation("Withrow",
			                           price, 
			                           "Clover",
			                           "Purchase item " + name,
			                           "Purchase",
			                           name,
			                           "item purchase",
			                           "Failure",
			                           "Not enought currency");
			
			// Shortfall: a price of 300 with 120 clovers gives 180, and the first pack in
			// currencyPacks holding at least 180 is suggested.
			int dif = GetDifference();
			// This local item is the suggested pack and hides the item field inside this block.
			var item = currencyPacks.GetItemForDifference(dif);
			CurrencyDialogHelper.difference = dif;
			CurrencyDialogHelper.shopItem = item;
			
			// UIDialog.onClose is static, so the handler runs on the next close of any dialog, and
			// it unsubscribes itself there.
			UIDialog.onClose += HandleOfferOnClose;
			notEnoughDialog.Show();
		}
	}

	void HandleOfferOnClose (UIDialog obj)
	{
		var _data = new Dictionary<string, string>();
		
		// Needs the suggested pack to carry a RealCurrency, whose SKU, price and currency code
		// describe the offer.
		RealCurrency _currency = CurrencyDialogHelper.shopItem.GetComponent<RealCurrency>();
		
		_data.Add("suggested item", _currency.SKU);
		_data.Add("price", _currency.price.ToString());
		_data.Add("currency", _currency.currencyCode);
		_data.Add("value", (CurrencyDialogHelper.shopItem as ConsumableShopItem).amount.ToString());
		// ok means the balance now covers the price, for example after the pack was bought in the
		// dialog.
		_data.Add("result", CanSpend() ? "ok" : "cancel");
		
		
		EventDispatcher.CallEvent(AnalitycsEvents.InGameCurrencyNeeded.ToString(), _data);
		
		UIDialog.onClose -= HandleOfferOnClose;
		
		// The balance is checked again because the player may have topped up while the dialog was
		// open.
		if(CanSpend())
		{
			WalletHelper.FormOperation("Withrow",
			                           price, 
			                           "Clover",
			                           "Purchase item " + name,
			                           "Purchase",
			                           name,
			                           "item purchase",
			                           "Success",
			                           string.Empty);
			
			cloverItem.Use(price);
			int _lvl = (item is UpgradeableShopItem) ? (item as UpgradeableShopItem).level : -1;
			var _attrs = new Dictionary<string, double>();
			_attrs.Add("level", (double)_lvl);
			
			DoPurchase(true);
		}
		else
		{
			// Reports the failure; the stored callback does not run.
			DoPurchase(false);
		}
	}
	
	/// <summary>
	/// Emits the finished event with the balance as it stands after any deduction, and runs the
	/// stored callback only when can is true.
	/// </summary>
	void DoPurchase(bool can)
	{
		var _data = new Dictionary<string, string>();
		
		_data.Add("name", name);
		
		if(item is ConsumableShopItem)
		{
			_data.Add("count", (item as ConsumableShopItem).count.ToString());
		}
		else if(item is UpgradeableShopItem)
		{
			_data.Add("level", (item as UpgradeableShopItem).level.ToString());
		}
		_data.Add("currencyType", "Clover");
		_data.Add("currencyNeed", price.ToString());
		_data.Add("currencyCount", cloverItem.count.ToString());
		_data.Add("status", can ? "success" : "not enought currency");
		
		EventDispatcher.CallEvent(AnalitycsEvents.InGamePurchaseFinished.ToString(), _data);
		
		if(callback != null && can)
			callback();
	}

	/// <summary>
	/// Positive when short (price 300 with 120 clovers gives 180); zero or negative when the price
	/// is affordable.
	/// </summary>
	public override int GetDifference ()
	{
		return price - cloverItem.count;
	}
}
