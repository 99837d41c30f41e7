/*
 * A clover pickup that adds one to the count of the shared clover shop item and records the
 * deposit through WalletHelper.
 */
using UnityEngine;

public class CloverBuff : Item
{
    public static ConsumableShopItem cloverKeeper;

    private void Start()
    {
        // The item is looked up by object name only while the static is empty, and is then shared
        // by every clover.
        if (!cloverKeeper)
            cloverKeeper = GameObject.Find("CloverKeeper").GetComponent<ConsumableShopItem>();
    }

    public override void OnHeroPicked(Hero hero)
    {
        if (cloverKeeper)
        {
            cloverKeeper.count += 1;
            WalletHelper.FormOperation("Deposite", 1, "Clover", "Bonus", string.Empty, string.Empty, string.Empty, "Success", string.Empty);
        }

        base.OnHeroPicked(hero);
    }
}
