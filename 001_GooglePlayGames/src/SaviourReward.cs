/*
 * A successful mission adds saviourCount to the player's death-save count.
 */
using UnityEngine;

public class SaviourReward : MissionReward
{
    public int saviourCount = 1;
    
    public override void ApplyReward()
    {
        PlayerData.deathSaveCount += saviourCount;
    }
}
