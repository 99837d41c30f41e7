/*
 * Shop items bought with a Currency and held as a stored count. The count is persisted in
 * PlayerPrefs under the GameObject name plus " count", so objects with the same name share one
 * value. Purchase hands PurchaseCallback to the currency's Spend, which calls it once payment
 * succeeds, possibly later. The callback raises the count, may use the item at once, and runs the
 * caller's callback. Use spends count to apply the linked buff to the hero. The second class keeps
 * a count that each purchase raises by one.
 */
using UnityEngine;
using System;

public class ConsumableShopItem : ShopItemBase {

	private const string CLOVER_ITEM = "CloverKeeper";

	public int amount = 1;
	public int count = 0;
	public bool useOnPurchase = false;
	public bool useSelf = false;
	public Action<ConsumableShopItem> onCountChange = (ConsumableShopItem a) => {};

	protected Action purchasedCallback;

	public void Save()
	{
		PlayerPrefs.SetInt(gameObject.name + " count", count);

		PlayerPrefs.Save();
	}

	public void Load()
	{
		count = PlayerPrefs.GetInt(gameObject.name + " count", count);
	}

	protected override void OnEnable()
	{
		Load();
		// The count is loaded before base.OnEnable runs localization.
		base.OnEnable();
	}

	void OnDestroy()
	{
		Save();
	}

	protected virtual void PurchaseCallback()
	{
		if(purchaseSound)
		{
			purchaseSound.Play(1f);
		}
		if(itemToUse)
		{
			count += amount;
			onCountChange(this);
			if(useOnPurchase)
			{
				Use(count);
			}
		}
		if(purchasedCallback != null)
		{
			purchasedCallback();
			purchasedCallback = null;
		}
		Save();
	}

	public override void Purchase (Action callback = null)
	{
		purchasedCallback = callback;
		money.Spend(PurchaseCallback);
	}


	public bool Use(int amount = 1)
	{
	  
		if(count >= amount)
		{
			// Reads as (itemToUse ready) or useSelf; with useSelf the count drops without any buff
			// being applied.
			if(itemToUse && (!itemToUse.isApplied && !itemToUse.isOnCooldown) || useSelf)
			{
				if(!useSelf)
				{
					itemToUse.count = count - amount;
					itemToUse.Apply(Hero.Find());
				}
				count -= amount;
				onCountChange(this);
				Save();
				
				return true;
			}
		}

		return false;
	}
}
/*
 * ConsumableShopItemLong
 */
public class ConsumableShopItemLong : ShopItemBase
{
	public int count;

	void Save()
	{
		PlayerPrefs.SetInt(gameObject.name + " count", count);
	}
	
	void Load()
	{
		count = PlayerPrefs.GetInt(gameObject.name + " count", 0);
	}
	
	void Awake()
	{
		Load();
	}
	
	void OnDestroy()
	{
		Save();
	}
	
	private void SpendCallback()
	{
		count++;
		Save();
	}
	
	public override void Purchase (Action callback = null)
	{
		money.Spend(SpendCallback);
	}

	public void Use()
	{
		if(count > 0)
		{
			itemToUse.Apply(Hero.Find());
			count--;
		}
	}
}
