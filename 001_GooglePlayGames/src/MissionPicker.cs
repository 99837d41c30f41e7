using UnityEngine;

/// <summary>
/// Инициирует миссию. Может использоваться как для процедурных миссий в блоке, так и для инициации миссии без процедурного Старта.
/// Например начало миссии "Уходи от обломков барьера" может быть инициировано на спуске с Рампы
/// </summary>
public class MissionPicker : TriggerListener
{
    /// <summary>
    /// ID миссии, которую требуется инициировать.
    /// </summary>
    public string missionId;

    public override void OnEnter(Trigger sender, GameObject context)
    {
        var manager = Finder.Find<MissionManager>();

        if(manager)
        {
            // Unknown ids are ignored by StartMission.
            manager.StartMission(missionId);

            // The start's hero reset turns the face jump off; the hero stays on this road, so he enters it again.
            Hero.Find().road.Enter(Hero.Find().movement);
        }
    }
}
