/*
 * Shop row for the long consumable items. It works like the short row but adds a long description
 * text. Setup must store the item before UpdateTag reads its name, count, price and description.
 * The buy button passes the purchase to the ShopScreen that set it up.
 */
using UnityEngine;

public class UIConsumablePriceTagLong : UIPriceTagBase
{
	public UIText itemName;
	public UIText itemCount;
	public UIText itemPrice;
	public UIText itemLongDescription;
	public UIButton purchaseButton;

	private ConsumableShopItemLong targetItem;

	public override bool CanShow (ShopItemBase itemToShow)
	{
		// Only items of the exact tested type, or types derived from it, are accepted.
		return itemToShow is ConsumableShopItemLong;
	}
	
	public override void UpdateTag ()
	{
		itemName.text = targetItem.itemName;
		itemCount.text = targetItem.count.ToString();
		itemPrice.text = targetItem.money.GetAmount().ToString();
		itemLongDescription.text = targetItem.longDescription;
		purchaseButton.show = targetItem.money.CanSpend();
	}
	
	public override void Setup (ShopScreen showingScreen, ShopItemBase itemToShow)
	{
		targetItem = itemToShow as ConsumableShopItemLong;
		purchaseButton.onClicked += (self) => {
			showingScreen.PurchaseItem(itemToShow);
		};
	}
}
