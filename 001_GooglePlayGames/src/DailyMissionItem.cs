/*
 * Picking it up tells the completion screen to pay the daily reward.
 */
using UnityEngine;

public class DailyMissionItem : Item
{
    public override void OnHeroPicked(Hero hero)
    {
        base.OnHeroPicked(hero);
        DailyMissionCompleteScreen.completed = true;
    }
    
}
