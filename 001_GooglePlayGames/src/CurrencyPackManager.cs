/*
 * Returns the first pack, in array order, whose amount covers the shortfall, or null if none does.
 */
using UnityEngine;
using System.Linq;

public class CurrencyPackManager : MonoBehaviour {

	public ShopItemBase[] items;

	public ShopItemBase GetItemForDifference(int dif)
	{
		return items.FirstOrDefault((e) => (e as ConsumableShopItem).amount >= dif);
	}
}
