using System.Linq;
using UnityEngine;

/// <summary>
/// Collects each run of a mission, reports its start and its end on the analytics bus and posts the
/// finished run to the server. A run counts from the hero's start; a completed one is sent once the
/// results are counted.
/// </summary>
public class StatisticCollector : MonoBehaviour
{
    private PlayerMissionStatistic statistic;
    private bool started;
    private bool completed;
    private float startTime;

    void Start()
    {
        MissionManager missionManager = MissionManager.Find();
        missionManager.onMissionStart += OnMissionStart;
        missionManager.onMissionFinishResult += OnMissionFinish;
        EventDispatcher.RegisterEvent("OnStartRun", this, OnStartRun);
    }

    void OnMissionStart(MissionManager missionManager)
    {
        statistic = new PlayerMissionStatistic();
        statistic.levelIndex = missionManager.missions.IndexOf(missionManager.lastMission);
        statistic.mission = missionManager.lastMission.identifier;
    }

    void OnStartRun(object sender)
    {
        if (statistic != null && !started)
        {
            started = true;
            startTime = Time.time;
            EventDispatcher.CallEvent(AnalitycsEvents.LevelStated.ToString(), statistic);
        }
    }

    void OnMissionFinish(MissionManager missionManager, bool success)
    {
        if (!started)
        {
            statistic = null;
            return;
        }
        PlayerStatistics playerStatistics = PlayerStatistics.Find();
        statistic.time = Time.time - startTime;
        statistic.distance = (int)playerStatistics.distanceInRun;
        statistic.coins = playerStatistics.coinsInRun;
        completed = success;
        started = false;
        if (!success)
        {
            SendStatistic();
        }
    }

    public void SendStatistic()
    {
        if (statistic == null || started)
        {
            return;
        }
        Mission mission = MissionManager.Find().lastMission;
        statistic.tasks = mission.GetComponentsInChildren<Task>().Count(t => t.completed);
        if (completed)
        {
            statistic.score = PlayerStatistics.Find().finalScore;
            statistic.stars = mission.starsInfo.GetRaiting(statistic.score);
        }
        EventDispatcher.CallEvent((completed ? AnalitycsEvents.LevelCompleted : AnalitycsEvents.LevelFailed).ToString(), statistic);
        ParseServer server = ParseServer.Find();
        if (server)
        {
            server.PostStatisitc(statistic.Serialize());
        }
        statistic = null;
    }
}
