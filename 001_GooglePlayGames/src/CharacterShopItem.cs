/*
 * Shop entry tied to CharacterManager.characters[index]. On Start it syncs its purchased flag with
 * the manager. A completed purchase raises onPurchase, sets both flags and saves through the
 * manager.
 */
using System;
using UnityEngine;


public class CharacterShopItem : ShopItemBase
{
    public int index;
    public bool purchased;

    /// <summary>
    /// Starts with an empty handler, so it can be invoked without a null check.
    /// </summary>
    public event Action<CharacterShopItem> onPurchase = (CharacterShopItem item) => { };

    void Load()
    {
        // A saved key wins. With no key, a purchased flag set in the inspector is pushed into the
        // manager.
        if (PlayerPrefs.HasKey(CharacterManager.Find().characters[index].name))
        {
            purchased = CharacterManager.Find().characters[index].purchased;
        }
        else if (purchased)
        {
            CharacterManager.Find().characters[index].purchased = true;
            purchased = true;
        }
    }

    void Save()
    {
        CharacterManager.Find().Save();
    }

    void Start()
    {
        Load();
        
    }

    void OnDestroy()
    {
        Save();
    }

    void OnPurchase()
    {
        onPurchase(this);
        CharacterManager.Find().characters[index].purchased = true;
        purchased = true;
        Save();
    }

    public override void Purchase(Action callback = null)
    {
        // Only OnPurchase is passed to money.Spend, so the flags change only when Spend invokes
        // it.
        money.Spend(OnPurchase);
    }
}
