/*
 * Advances the task on every purchase of the linked character item, skipping OnEvent's checks.
 */
using UnityEngine;

public class CharacterPurchaseEvent : TaskEvent {

	public CharacterShopItem item;
	// Use this for initialization
	void Start () {
		item.onPurchase += delegate(CharacterShopItem shopItem) {
			task.DoEvent();
		};
	}
}
