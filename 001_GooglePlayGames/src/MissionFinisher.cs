using UnityEngine;

/// <summary>
/// Завершает текущую миссию.
/// Подразумевается прикрепленность к обьекту, триггерящему Hero.
/// В основном относится к триггеэ выхода из непроцедурной миссии
/// </summary>
public class MissionFinisher : TriggerListener
{
    public override void OnEnter(Trigger sender, GameObject context)
    {
        // Ends only the active mission, and with success.
        var mission = Finder.Find<MissionManager>().activeMission;

        if(mission)
        {
            mission.EndMission(true);
        }
    }
}
