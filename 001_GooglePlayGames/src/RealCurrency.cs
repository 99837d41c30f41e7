/*
 * Pays with real money through the Android billing manager, taking price and currency code from
 * the store product looked up by SKU. Spend starts a store purchase and keeps the callback.
 * OnPurchased, called by the billing manager, runs that callback and onSpend(true) on success, or
 * onSpend(false) on failure, and sends analytics either way. realPrice and FormData turn the
 * store's micro-unit price into a plain amount.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RealCurrency : Currency {

	private const int RESPONSE_CANCEL = 1;
	
	public float price;
	
	public string SKU = string.Empty;
	public bool consumable = true;
	
	private Action callback;
	
	/// <summary>
	/// Always true: whether the player can pay is left to the store.
	/// </summary>
	public override bool CanSpend ()
	{
		return true;
	}
	
	public string realPrice
	{
		get{
			IAPProduct product = Finder.Find<AndroidBillingManager>()[SKU];
			if(product != null){
				string price = Finder.Find<AndroidBillingManager>()[SKU].priceMicro;
				// TryParse overwrites this value, so a failed parse yields 0 and the text "0.00".
				double parsedPrice = -1f;
				if(!double.TryParse(price, System.Globalization.NumberStyles.AllowThousands | 
                             System.Globalization.NumberStyles.AllowDecimalPoint | 
                            System.Globalization.NumberStyles.AllowCurrencySymbol, 
				                 System.Globalization.CultureInfo.InvariantCulture, 
				                 out parsedPrice))
				{
					Debug.LogError("Purchase: can't parse " + price + " with culture: " + System.Globalization.CultureInfo.CurrentCulture.Name);
				}

				// A priceMicro of "1990000" gives 1.99, shown as "1.99"; the format keeps two
				// decimals, so 0.5 shows "0.50".
				return (parsedPrice * 0.000001).ToString("#0.00");
			}
			// Outside the if, price is the float field again, used when the store knows no such
			// product.
			return price.ToString();
		}
	}

	public string currencyCode
	{
		get {
			IAPProduct product = Finder.Find<AndroidBillingManager>()[SKU];
			if(product != null)
				return product.currencyCode;
			// Falls back to USD when the store has no product for this SKU.
			return "USD";
		}
	}
	
	public override void Spend (Action callback)
	{
		this.callback = callback;
		// In the Windows editor no purchase is made and the callback never runs.
		if(Application.platform == RuntimePlatform.WindowsEditor)
			return;

		Debug.Log("Billing: start purchase");

		// Built before the request so that the start event carries the SKU, amount and currency
		// code.
		var attributes = FormData();

		Debug.Log("Try to purchase: " + name);
		AndroidBillingManager.purchase(SKU, consumable, OnPurchased);
		
		EventDispatcher.CallEvent(AnalitycsEvents.RealPurchaseStart.ToString(), attributes);
	}
	
	void OnPurchased (bool success, string error)
	{
		var _attributes = FormData();
		if(success)
		{
			// On success the second argument carries the transaction ID and a numeric timestamp,
			// separated by a colon.
			string[] _transactionInfo = error.Split(':');
			_attributes.Add("timeStamp", long.Parse(_transactionInfo[1]));
			_attributes.Add("transactionID", _transactionInfo[0]);
			onSpend(true);
			if(callback != null)
				callback();
			
			EventDispatcher.CallEvent(AnalitycsEvents.RealPurchaseSuccess.ToString(), _attributes); 
		}
		else
		{
			_attributes.Add("failError", error);
			Debug.LogError("Purchasing error: " + error);
			// On failure the callback is not run.
			onSpend(false);
			
			EventDispatcher.CallEvent(AnalitycsEvents.RealPurchaseFailed.ToString(), _attributes);
		}
	}

	Dictionary<string, object> FormData()
	{
		var data = new Dictionary<string, object>();
		
		data.Add("sku", SKU);
		data.Add("consumable", consumable);
		data.Add("name", name);
		
		string price = Finder.Find<AndroidBillingManager>()[SKU].priceMicro;
		double parsedPrice = -1f;
		if(!double.TryParse(price, System.Globalization.NumberStyles.AllowThousands | 
                             System.Globalization.NumberStyles.AllowDecimalPoint | 
                            System.Globalization.NumberStyles.AllowCurrencySymbol, 
		                 System.Globalization.CultureInfo.InvariantCulture, 
		                 out parsedPrice))
		{
			Debug.LogError("Purchase: can't parse " + price + " with culture: " + System.Globalization.CultureInfo.CurrentCulture.Name);
		}
		var realPrice = parsedPrice * 0.000001;
		data.Add("amount", realPrice);

		Debug.Log("Purchase_price: " + realPrice);

		data.Add("currencyCode", currencyCode);

		return data;
	}
	
	public override float GetAmount ()
	{
		return price;
	}
}
