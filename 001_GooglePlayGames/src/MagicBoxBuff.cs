/*
 * Adds one magic box to the player data, without the base buff's timers, icon or events.
 */
using UnityEngine;

public class MagicBoxBuff : Buff
{
   
    public override void Apply(Hero hero)
    {
        PlayerData.magicBoxesCount++;
    }
}
