/*
 * Exposes the shop items, passes purchases on by message, and counts the currencies that can be
 * spent and hold a positive amount.
 */
using System.Linq;
using UnityEngine;

public class ShopItemManager : MonoBehaviour 
{
    public ShopItemBase[] shopItems;
    public IngameCurrency[] shopIndicatorInfo;

    public ShopItemBase[] GetShopItems()
    {
        return shopItems;
    }

    public void PurchaseItem(ShopItemBase itemToPurchase)
    {
        // Purchase is called through SendMessage, with no arguments, on every component of the
        // item's GameObject that has it.
        itemToPurchase.SendMessage("Purchase");
    }

    public int GetAvailableCount()
    {
        return shopIndicatorInfo.Count(e => { return e.CanSpend() && e.GetAmount() > 0; });
    }
}
