/*
 * Shop row for upgradeable items. It shows the name and a progress bar for the current level. The
 * buy button shows only while the item is affordable and below its maximum level.
 */
using UnityEngine;

public class UIUpgradeablePriceTag : UIPriceTagBase
{
	public UIText tagName;
	public UIButton purchaseButton;
	public UIProgressBar upgradeProgress;

	private UpgradeableShopItem targetItem;

	public override bool CanShow (ShopItemBase itemToShow)
	{
		return itemToShow is UpgradeableShopItem;
	}
	
	public override void UpdateTag ()
	{
		tagName.text = targetItem.itemName;
		// For example, level 3 of 5 gives a progress of 0.6.
		upgradeProgress.progress = (float)targetItem.level / (float)targetItem.maxLevel;
		// At the maximum level, progress reaches 1 and the button is hidden even when the player
		// has enough coins.
		purchaseButton.show = targetItem.money.CanSpend() && upgradeProgress.progress < 1f;
	}
	
	public override void Setup (ShopScreen showingScreen, ShopItemBase itemToShow)
	{
		targetItem = itemToShow as UpgradeableShopItem;
		purchaseButton.onClicked += (self) => {
			showingScreen.PurchaseItem(itemToShow);
		};
	}
}
