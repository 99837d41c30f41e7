/*
 * Shop row for consumable items. It shows the item's name, count and price, and shows the buy
 * button only when the price can be paid. Clicking the button sends the purchase back to the
 * ShopScreen.
 */
using UnityEngine;

public class UIConsumablePriceTag : UIPriceTagBase
{
	public UIText itemName;
	public UIText itemCount;
	public UIText itemPrice;
	public UIButton purchaseButton;

	private ConsumableShopItem targetItem;

	public override bool CanShow (ShopItemBase itemToShow)
	{
		return itemToShow is ConsumableShopItem;
	}

	public override void UpdateTag ()
	{
		itemName.text = targetItem.itemName;
		itemCount.text = targetItem.count.ToString();
		itemPrice.text = targetItem.money.GetAmount().ToString();
		// The buy button is hidden, not disabled, when the price cannot be paid.
		purchaseButton.show = targetItem.money.CanSpend();
	}

	public override void Setup (ShopScreen showingScreen, ShopItemBase itemToShow)
	{
		targetItem = itemToShow as ConsumableShopItem;
		// Setup runs once for each fresh copy, so each tag adds only one handler.
		purchaseButton.onClicked += (self) => {
			showingScreen.PurchaseItem(itemToShow);
		};
	}
}
