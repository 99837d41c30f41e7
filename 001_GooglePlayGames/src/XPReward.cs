/*
 * A successful mission adds xpAmount to both xp and lastXP.
 */
using UnityEngine;

public class XPReward: MissionReward
{
    public int xpAmount = 1;
    
    public override void ApplyReward()
    {
        PlayerData.xp += xpAmount;
        PlayerData.lastXP += xpAmount;
    }
}
