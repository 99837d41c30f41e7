/*
 * Advances the task whenever the linked consumable's count changes, skipping OnEvent's checks.
 */
using UnityEngine;

public class ConsumablePurchaseEvent : TaskEvent {

	public ConsumableShopItem item;
	// Use this for initialization
	void Start () {
		item.onCountChange += delegate(ConsumableShopItem shopItem) {
			task.DoEvent();
		};
	}
}
