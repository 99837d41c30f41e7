/*
 * Buy button inside a dialog. It shows the item's price, disables itself during a purchase when
 * close is set, and after buying closes the dialog only if the price could be paid at click time.
 * It also re-enables when the currency dialog closes, and closes a lives dialog once lives are
 * full.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ShieldPurchase : MonoBehaviour
{
	public UIButton			button;
	public UIText			cost;

	public ConsumableShopItem	item;
	public UIDialog				dialog;
	public bool					showDialogIfNotEnought = false;
	public string				currencyDialogName;
	public List<ShopItemBase>	shopPacks;

	public bool close = true;
	
	void Start () {
		button.onClicked += HandleButtonOnClicked;
		if(cost && item){
			cost.text = item.money.GetAmount().ToString();
		}
		UIDialog.onWasClosed += HandleonClose;
	}

	void OnDestroy () {
		UIDialog.onWasClosed -= HandleonClose;
	}

	void OnShow(){
		button.disable = false;
	}

	Action<UIDialog> closeReserve;
	void HandleButtonOnClicked (UIButton obj)
	{
		if(close){
			button.disable = true;
		}
		// Checked before buying, so it reflects the balance at click time.
		bool needDialog = !item.money.CanSpend();
		item.Purchase(() => {
			if(close && !needDialog){
				Debug.Log("Close dialog");
				dialog.Close();
			}
		});
	}
	
	void HandleonClose (UIDialog obj)
	{
		if(obj.name == currencyDialogName){
			if(dialog.show){
				button.disable = false;
			}

			if(dialog.name == "LifesDialog" && close && LivesController.Find().full){
				dialog.Close();
			}
		}
	}
}
