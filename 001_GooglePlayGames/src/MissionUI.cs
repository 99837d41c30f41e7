using UnityEngine;

/// <summary>
/// Показывает окно завершения миссии.
/// </summary>
public class MissionUI : MonoBehaviour
{
    /// <summary>
    /// Ссылка на связанную миссию
    /// </summary>
    public Mission mission;
    /// <summary>
    /// Ссылка на активный UIStateController
    /// </summary>
    public UIStatesController missionStates;

    void Start()
    {
        // Subscribed once in Start and never removed.
        mission.onDone += (a) =>
        {
            MissionFinishedDialog.mission = mission;

            // The controller is looked up lazily on first completion when it is not assigned in
            // the inspector.
            if (!missionStates)
            {
                missionStates = Finder.Find<UIStatesController>();
            }

            missionStates.Show("MissionComplete", false);
        };
    }
}
