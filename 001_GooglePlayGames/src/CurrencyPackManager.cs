using UnityEngine;
using System.Linq;

public class CurrencyPackManager : MonoBehaviour {

	public ShopItemBase[] items;

	public ShopItemBase GetItemForDifference(int dif)
	{
		var item = items.FirstOrDefault((e) => (e as ConsumableShopItem).amount >= dif);
		return item;
	}
}
