using UnityEngine;

/// <summary>
/// Иключительно для Миссий! Управляет схемами и бонусами в течении миссии.
/// </summary>
public class MissionScenario : MonoBehaviour, IMissionListener
{
    /// <summary>
    /// Секунения схем для текущей миссии
    /// </summary>
    public SchemeSequence schemes;
    /// <summary>
    /// Секвенция бонусов для текущей миссии
    /// </summary>
    public BonusSequence bonuses;
    /// <summary>
    /// Ссылка на миссиию.
    /// </summary>
    public Mission mission;

    /// <summary>
    /// Holds the scheme sequence that was in place before the mission so it can be put back
    /// afterwards.
    /// </summary>
    private SchemeSequence reserveSchemes;

    void Start()
    {
        mission.AddListener(this);
    }

    /// <summary>
    /// Во время миссии отключает основную и подключает обособленную секвенгции dla бонусов и схем
    /// </summary>
    /// <param name="sender"></param>
    public void OnMissionStart(Mission sender)
    {
        PrepareForMission();
    }
    /// <summary>
    /// После миссии обратно возвращает в строй основные секвенции. 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="success"></param>
    public void OnMissionEnded(Mission sender, bool success)
    {
        RestoreAfterMission();
    }

    public void OnMisssionUpdate(Mission sender, float deltaTime)
    {

    }

    private void PrepareForMission()
    {
        SchemeScenario scenario = Finder.Find<SchemeScenario>();
        // The current sequence must be saved before it is replaced; without a matching end it
        // would be lost.
        reserveSchemes = scenario.sequence;
        scenario.sequence = schemes;
        Finder.Find<BonusScenario>().AddSequence(bonuses);        
    }
    
    private void RestoreAfterMission()
    {
        SchemeScenario scenario = Finder.Find<SchemeScenario>();
        // Restores whatever was saved at start; if the mission ended without having started, this
        // writes null.
        scenario.sequence = reserveSchemes;
        Finder.Find<BonusScenario>().RemoveSequence(bonuses);
    }
}
