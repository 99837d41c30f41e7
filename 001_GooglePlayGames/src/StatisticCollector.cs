using System.Linq;
using UnityEngine;

/// <summary>
/// Collects each run of a mission, reports its start and its end on the analytics bus and posts the
/// finished run to the server. A run counts from the hero's start in a mission to the mission's end
/// or the hero's last death; a completed one is sent once the results are counted.
/// </summary>
public class StatisticCollector : MonoBehaviour
{
    private PlayerMissionStatistic statistic;
    private bool started;
    private bool ended;
    private bool completed;
    private float startTime;

    void Start()
    {
        MissionManager.Find().onMissionFinishResult += OnMissionFinish;
        EventDispatcher.RegisterEvent("OnStartRun", this, OnStartRun);
    }

    void OnStartRun(object sender)
    {
        Mission mission = MissionManager.Find().activeMission;
        if (!started && mission)
        {
            statistic = new PlayerMissionStatistic();
            statistic.levelIndex = MissionManager.Find().missions.IndexOf(mission);
            statistic.mission = mission.identifier;
            started = true;
            ended = false;
            startTime = Time.time;
            Hero.Find().onDead += OnDead;
            EventDispatcher.CallEvent(AnalitycsEvents.LevelStated.ToString(), statistic);
        }
    }

    // PlayerStatistics has moved the run's counts to PlayerData by now.
    void OnDead(Hero hero)
    {
        End(false, PlayerData.lastScore, PlayerData.lastCoins);
    }

    void OnMissionFinish(MissionManager missionManager, bool success)
    {
        // A mission ended by the hero's last death is left to OnDead, which has the run's counts.
        if (started && PlayerStatistics.Find().enabled)
        {
            End(success, (int)PlayerStatistics.Find().distanceInRun, PlayerStatistics.Find().coinsInRun);
        }
    }

    void End(bool success, int distance, int coins)
    {
        Hero.Find().onDead -= OnDead;
        started = false;
        ended = true;
        completed = success;
        statistic.time = Time.time - startTime;
        statistic.distance = distance;
        statistic.coins = coins;
        statistic.tasks = MissionManager.Find().lastMission.GetComponentsInChildren<Task>().Count(t => t.completed);
        if (!success)
        {
            SendStatistic();
        }
    }

    public void SendStatistic()
    {
        if (statistic == null || !ended)
        {
            return;
        }
        if (completed)
        {
            statistic.score = PlayerStatistics.Find().finalScore;
            statistic.stars = MissionManager.Find().lastMission.starsInfo.GetRaiting(statistic.score);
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
