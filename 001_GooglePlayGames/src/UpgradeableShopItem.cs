/*
 * A shop item with a cost and a duration for each level, saved in PlayerPrefs under the
 * GameObject's name. Load runs on Awake and Save on OnDestroy. Each sets the price to the next
 * level's cost, or to -1 once every level is bought. PurchaseCallback is handed to the currency's
 * Spend. When it runs, it raises the level, fires onUpgrade, applies the new duration and saves.
 */
using UnityEngine;
using System;

public class UpgradeableShopItem : ShopItemBase
{
    [Serializable]
    public class ItemLevel
    {
        public float duration;
        public int cost;
    }

    public int level = 0;

    /// <summary>
    /// Default table: each level's cost doubles the one before, and the duration grows by 10.
    /// </summary>
    public ItemLevel[] levels = new ItemLevel[] {
        new ItemLevel() { duration = 10, cost = 500 },
        new ItemLevel() { duration = 20, cost = 1000 },
        new ItemLevel() { duration = 30, cost = 2000 },
        new ItemLevel() { duration = 40, cost = 4000 },
        new ItemLevel() { duration = 50, cost = 8000 },
    };

    public event Action<UpgradeableShopItem> onUpgrade = (UpgradeableShopItem a) => { }; 

    /// <summary>
    /// Equals the number of levels, which level reaches once all of them are bought.
    /// </summary>
    public int maxLevel
    {
        get { return levels.Length;}
    }

    void Save()
    {
        PlayerPrefs.SetInt(gameObject.name + " level", level);
        if (level < levels.Length)
        {
            money.SetAmount(levels[level].cost);
        }
        else
        {
            money.SetAmount(-1);
        }
    }

    void Load()
    {
        // Level N means N upgrades bought, and levels[N] gives the price and duration. For
        // example, level 2 costs 2000 and gives a duration of 30.
        level = PlayerPrefs.GetInt(gameObject.name + " level", 0);

        if (level < levels.Length)
        {
            money.SetAmount(levels[level].cost);
            itemToUse.duration = levels[level].duration;
        }
        else
        {
            // At the top level the last entry's duration is kept.
            itemToUse.duration = levels[levels.Length -1].duration;
            money.SetAmount(-1);
        }
    }

    void Awake()
    {
        Load();
    }

    void OnDestroy()
    {
        Save();
    }

    void PurchaseCallback()
    {
        if (purchaseSound)
        {
            purchaseSound.Play(1f);
        }

        // Increments, then clamps to 0 through maxLevel, so with five levels a purchase at level 5
        // stays at 5.
        level = Mathf.Clamp(level+= 1, 0, maxLevel);
        onUpgrade(this);

        // Min keeps the index in range when level equals maxLevel.
        itemToUse.duration = levels[Mathf.Min(level, levels.Length - 1)].duration;
        Save();
    }

    override public void Purchase(Action callback = null)
    {
        // PurchaseCallback is passed to money.Spend, which decides when it runs.
        money.Spend(PurchaseCallback);
    }
}
