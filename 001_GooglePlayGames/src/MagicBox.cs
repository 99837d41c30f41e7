/*
 * Picking up this item adds one magic box to the player's stored count.
 */
using UnityEngine;

public class MagicBox : Item
{
    public override void OnHeroPicked(Hero hero)
    {
        PlayerData.magicBoxesCount += 1;
    }
}
