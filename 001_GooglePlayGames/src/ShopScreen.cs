/*
 * Builds the shop list each time the screen appears. For every shop item it copies the first
 * template that accepts it and stacks the copies downward from shopListOrigin. While the screen is
 * shown, the tags and the coin balance are refreshed after each purchase. When the screen hides,
 * the copies are destroyed and the list is cleared.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ShopScreen : UIController
{
	public UIText balance;

	public ShopItemManager shopItemManager;

	public int maxPriceTags = 10;
	
	/// <summary>
	/// The order of this list matters: an item goes to the earliest template whose CanShow accepts
	/// it.
	/// </summary>
	public List<UIPriceTagBase> orderedPriceTagTemplates = new List<UIPriceTagBase>();

	public List<UIPriceTagBase> shownPriceTags = new List<UIPriceTagBase>();

	public Vector3 shopListOrigin = Vector3.zero;

	private void TryShowPriceTag(ShopItemBase itemToShow)
	{
		var tagPrefab = orderedPriceTagTemplates.FirstOrDefault(each => each.CanShow(itemToShow));
		// Items that no template accepts are left out of the list without notice.
		if(tagPrefab == null)
		{
			return;
		}

		var tagToShow = tagPrefab.Copy<UIPriceTagBase>();
		tagToShow.show = true;
		// Setup must run before the first UpdateTag, because UpdateTag reads the item that Setup
		// stores.
		tagToShow.Setup(this, itemToShow);
		tagToShow.Register();

		shownPriceTags.Add(tagToShow);
	}

	private void UpdateScreen()
	{
		balance.text = PlayerData.coinsTotal.ToString();
		foreach(var eachTag in shownPriceTags)
		{
			eachTag.UpdateTag();
		}
	}

	public override void ViewDidAppear ()
	{
		var items = shopItemManager.GetShopItems();

		foreach(var each in items)
		{
			TryShowPriceTag(each);
		}

		var currentPos = shopListOrigin;

		foreach(var eachTag in shownPriceTags)
		{
			eachTag.localPosition = currentPos;
			// Each tag sits directly below the previous one. For example, an origin at y = 0 with
			// tags 80 high puts them at 0, -80 and -160.
			currentPos.y -= eachTag.size.y;
		}

		UpdateScreen();
	}

	public override void ViewDidDisappear ()
	{
		foreach(var each in shownPriceTags)
		{
			Destroy(each.gameObject);
		}

		// Clearing drops the references to the destroyed copies, so the next appearance starts
		// from an empty list.
		shownPriceTags.Clear();
	}

	public void PurchaseItem(ShopItemBase itemToPurchase)
	{
		shopItemManager.PurchaseItem(itemToPurchase);
		UpdateScreen();
	}

	private void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.blue;
		// In the editor, draws a 240-unit line at the top of the list.
		Gizmos.DrawLine(position + shopListOrigin - Vector3.right * 120f, position + shopListOrigin + Vector3.right * 120f);
	}
}
