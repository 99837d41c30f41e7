using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Подписывает миссии
/// </summary>
public class MissionManager : MonoBehaviour, IMissionListener
{
    /// <summary>
    /// Each event starts with an empty handler, so it can be raised without a null check even when
    /// nothing has subscribed.
    /// </summary>
    public event Action<MissionManager> onMissionListUpdated = (a) => { };	// Вызывается после обновления списка миссий
    public event Action<MissionManager> onMissionStart = (a) => { };		// Вызывается после запуска тек миссии
    public event Action<MissionManager> onMissionFinish = (a) => { };		// Вызывается после коннца тек миссии
    public event Action<MissionManager, bool> onMissionFinishResult = (a, b) => { };		// Вызывается после коннца тек миссии
    /// <summary>
    /// Список миссий
    /// </summary>
    public List<Mission> missions;
    /// <summary>
    /// Индекс текущей миссии в списке миссий.
    /// </summary>
    public int currentMissionID;
    /// <summary>
    /// Вкл/Откл запуск играбельных уровнней
    /// </summary>
    public bool playable;
    /// <summary>
    /// Get reference to PlayerStatistics component of Hero (if any)
    /// </summary>
    public PlayerStatistics statisitc;

    /// <summary>
    /// Активная миссия
    /// </summary>
    public Mission activeMission;
    /// <summary>
    /// Последняя завершённая миссия
    /// </summary>
    public Mission missionToRemove;

    /// <summary>
    /// Set both when a mission starts through StartMission and when any mission reports its start,
    /// so it keeps pointing at the last mission run after activeMission is cleared.
    /// </summary>
    public Mission lastMission { get; private set; }

    /// <summary>
    /// Restart replays this id, so it has to hold the id of the most recent StartMission call even
    /// when no mission matched it.
    /// </summary>
    private string lastMissionID = null;

    public static MissionManager Find()
    {
        return Finder.Find<MissionManager>();
    }

    /// <summary>
    /// Достает текущую активную миссию из списка
    /// </summary>
    public Mission available
    {
        get
        {
            // The index can run past the list after PlayNext steps beyond the last mission; then
            // null is returned and callers skip starting.
            if(missions.Count > 0 && currentMissionID >= 0 && currentMissionID < missions.Count)
            {
                return missions[currentMissionID];
            }
            
            return null;
        }
    }
    /// <summary>
    /// Добаляет миссии в список подписок
    /// </summary>
    public void Awake()
    {
        // The manager subscribes to every mission in the list here, so missions added later
        // through RefreshMissionList get no listener from this loop.
        for(int i = 0; i < missions.Count; i++)
        {
            missions[i].AddListener(this);
            // Unlocks and saves once the mission has stored its new highscore.
            missions[i].onDone += (m) => { CorrectData(); Save(); };
        }

        EventDispatcher.RegisterEvent("ON_INITIALIZE", this, (o) => { onMissionListUpdated(this); });
    }

    void Start()
    {
        // Stored highscores are only raised to the saved values and never lowered, and the rating
        // is recomputed for each mission.
        if (SocialManager.myHighscores != null)
        {
            for (int i = 0; i < missions.Count; ++i)
            {
                if (missions[i].highscores < SocialManager.myHighscores[missions[i].identifier])
                    missions[i].highscores = SocialManager.myHighscores[missions[i].identifier];

                missions[i].UpdateRaiting();
            }
        }

        // A negative highscore marks a locked mission; the first mission is always made playable
        // by lifting it to 0.
        if (missions[0].highscores < 0)
            missions[0].highscores = 0;
    }

    /// <summary>
    /// Returns the index of the first mission whose highscore is zero or below, or the last index
    /// when every mission has a score; an empty list gives -1. Example: scores 5, 3, 0, -1 give 2.
    /// </summary>
    public int GetLast()
    {
        int res = -1;

        for(int i = 0; i < missions.Count; ++i)
        {
            res = i;

            if (missions[i].highscores <= 0)
                break;
        }
        
        return res;
    }

    public void UnlockNext()
    {
    }

    /// <summary>
    /// Запускает доступную миссию
    /// </summary>
    [ContextMenu("StartFirstMission")]
    public void StartAvailable()
    {
        // The running mission is stopped and the hero reset before the new one starts, so the old
        // mission's end listeners run first.
        StopCurrent();
        Hero.Find().Reset();

        if (available)
        {
            StartMission(available.identifier);
        }        

        // The setup index is taken after StartMission, which may have moved currentMissionID to
        // the started mission.
        InitialSetup setup = Finder.Find<InitialSetup>();
        setup.missionIndex = currentMissionID;
        setup.Initialize();
       
        // A checkpoint is captured right after setup, so a restart goes back to the start of this
        // mission.
        CheckPointInfo pointInfo = Finder.Find<CheckPointInfo>();
        if (pointInfo)
        {
            pointInfo.CaptureInfo();
        }
    }
    /// <summary>
    /// Обновляет список миссиий
    /// </summary>
    public void RefreshMissionList()
    {
        // The list is rebuilt from child components in hierarchy order, and that order decides
        // mission indices.
        missions.Clear();
        missions.AddRange(GetComponentsInChildren<Mission>());
    }
    /// <summary>
    /// Вызывается когда миссия была запущена. Сбрасывает игоркав начальную позицию
    /// </summary>
    /// <param name="sender"></param>
    public void OnMissionStart(Mission sender)
    {
        Hero.Find().Reset();
        // Only the first start is recorded, so a second start report while a mission is active
        // keeps the earlier one.
        if (!activeMission && sender)
            activeMission = sender;

        lastMission = activeMission;
        onMissionStart(this);
    }
    /// <summary>
    /// Вызывается когда миссиия была заврешена
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="success"></param>
    public void OnMissionEnded(Mission sender, bool success)
    {
        // activeMission is cleared before any event is raised, so handlers already see no mission
        // running.
        missionToRemove = sender;
        activeMission = null;

        if (success)
        {
            // The run statistics are copied only on success; a failed run leaves the previous
            // values in place.
            PlayerData.lastCoins = statisitc.coinsInRun;
            PlayerData.lastScore = (int)statisitc.distanceInRun;
            onMissionFinish(this);
        }

        onMissionFinishResult(this, success);
    }

    /// <summary>
    /// Unlocks a mission when the one before it has a positive score: a negative highscore there is
    /// raised to 0. One pass unlocks at most one step past each scored mission.
    /// </summary>
    public void CorrectData()
    {
        for (int i = 0; i < missions.Count; ++i)
        {
            if (i > 0 && missions[i - 1].highscores > 0 && missions[i].highscores < 0)
            {
                missions[i].highscores = 0;
            }
        }
    }

    public void OnMisssionUpdate(Mission sender, float deltaTime) { }
    /// <summary>
    /// Совершает манипуляции с индексом currentMissionID для смены текущей миссии
    /// </summary>
    /// <seealso cref="StartAvailable()"/>
    public void PlayNext()
    {
        // The index moves on even past the end; after that, available returns null and nothing
        // starts.
        currentMissionID++;
        if (currentMissionID < missions.Count)
        {
            StartAvailable();
        }
    }
    /// <summary>
    /// Остелиавливает активную миссию.
    /// </summary>
    public void StopCurrent()
    {
        if(activeMission)
            activeMission.EndMission(false);
        // Sets playable on every stop, whether or not a mission was running.
        playable = true;
    }
    /// <summary>
    /// Достает текущий прогресс миссии с MissionProgress.
    /// </summary>
    /// <returns> Текущая миссия если есть, 0 в ином случае.</returns>
    public float GetProgress()
    {
        if (available)
        {
            MissionProgress progress = available.progress;
            if (progress)
            {
                return progress.GetProgress();
            }
        }

        return 0;
    }
    /// <summary>
    /// Запускает определенную по ID миссию
    /// </summary>
    /// <param name="id"> ID миссии</param>
    public void StartMission(string id)
    {
        lastMissionID = id;

        // Unknown ids are ignored, and currentMissionID and lastMission then keep their old
        // values.
        if(missions.Any(e => e.identifier == id))
        {
            missions.FirstOrDefault(e => e.identifier == id).StartMisssion();

            lastMission = missions.FirstOrDefault(e => e.identifier == id);

            currentMissionID = missions.IndexOf(lastMission);
        }
    }

    /// <summary>
    /// True when the block under the hero is the entry block of the current mission.
    /// </summary>
    private bool IsStartBlock()
    {
        Block block = Hero.Find().movementState.block;
        int blockID = WorldEditor.Find().GetWorldBlockAtPoint(block.position).indexInWorld;
        return available && available.entryBlock.blockId == blockID;
    }

    public void JumpToMissionByIndex(int id)
    {
        // Only the index changes; no mission is started until StartAvailable is called.
        currentMissionID = id;
    }

	/// <summary>
	/// The hero's block is removed first, then the mission is stopped and started twice, once
	/// before setup and once after; onMissionStart is raised at the end in every case.
	/// </summary>
	public void Restart()
	{
        Hero.Find().movementState.block.Remove();
		StopCurrent();
		Hero.Find().Reset();
		if (available)
		{
			StartMission(lastMissionID);
		}
		if (Hero.Find().alive)
		{
			Finder.Find<InitialSetup>().Initialize();
		}		
		Hero.Find().Reset();
		StopCurrent();
		if (available)
		{
			StartMission(lastMissionID);
		}
        
        onMissionStart(this);
	}

    public void JumpToMission(Mission target)
    {
        // A mission that is not in the list yields -1, and available then returns null.
        JumpToMissionByIndex(missions.FindIndex(e => e.identifier == target.identifier));
    }

    void FixedUpdate()
    {
        if(activeMission)
        {
            // Runs in the physics step but passes Time.deltaTime, which Unity returns as the fixed
            // step inside FixedUpdate.
            activeMission.UpdateMission(Time.deltaTime);
        }
    }

    public void Save()
    {
        // Each mission saves its data and the preferences are flushed to disk after every one.
        for (int i = 0; i < this.missions.Count; i++)
        {
            this.missions[i].Save();
            PlayerPrefs.Save();
        }
    }
}
