/*
 * A successful mission adds magicBoxCount magic boxes to the player's data.
 */
using UnityEngine;

public class MagicBoxReward : MissionReward
{
    public int magicBoxCount = 1;
    
    public override void ApplyReward()
    {
        PlayerData.magicBoxesCount += magicBoxCount;
    }
}
