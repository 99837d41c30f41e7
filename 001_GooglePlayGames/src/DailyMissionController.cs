/*
 * Runs the gifted daily mission. InitDailyMission picks a random mission whose highscores value is
 * at least 0, marks it gifted, hooks its start and end to switch the bonus sequence on and off,
 * and puts the present marker on that mission's marker. CompleteDailyMission unhooks it, advances
 * or restarts the streak, pays the reward and saves. State is loaded in Awake and saved in
 * OnDestroy and after each completion, and DailyMissionReward adds coins, clovers and boosts to
 * the player's stores.
 */
using UnityEngine;
using System.Linq;
using System;
using System.Globalization;

/// <summary>
/// Gives one gifted mission per hoursToNext window and counts a streak of completions;
/// dailyProgress is the streak day (day 1 pays rewards[0]) and lastCompleteTime is kept in PlayerPrefs.
/// </summary>
public class DailyMissionController : MonoBehaviour
{
    public int dailyProgress = 0;

    /// <summary>
    /// A completion within twice this many hours of the previous one extends the streak.
    /// </summary>
    public double hoursToNext = 24;

    public DateTime lastCompleteTime;

    public DailyMissionReward[] rewards;

    public DailyMissionBonusSequence sequence;

    public GameObject presentMarker;

    public MarkerContainer markers;

    public RotateToMarker rotator;

    public static DailyMissionController Find()
    {
        return Finder.Find<DailyMissionController>();
    }

    Mission activeMission;

    public DailyMissionReward actualReward
    {
        get
        {
            // Clamped so day 0, before any completion, reads rewards[0], and days past the array
            // keep paying the last one; with 5 rewards, dailyProgress 8 reads rewards[4].
            return rewards[Mathf.Clamp(dailyProgress-1,0,rewards.Length-1)];
        }
    }

    public bool missionAvailable
    {
        // With the default from Load this is true on a first run.
        get { return (DateTime.Now - lastCompleteTime).TotalHours >= hoursToNext; }
    }

    public string timeToNextDailyMissoin
    {
        get {
            // Only the hours, minutes and seconds parts are printed; a remaining span of 25 hours
            // prints as 01:00:00.
            var timeSpan = (lastCompleteTime.AddHours(hoursToNext) - DateTime.Now);
            return string.Format("{0}:{1}:{2}", timeSpan.Hours.ToString("D2"), timeSpan.Minutes.ToString("D2"), timeSpan.Seconds.ToString("D2"));
        }
    }

    void Awake()
    {
        Load();
    }

    void OnDestroy()
    {
        Save();
    }



    public void InitDailyMission()
    {
        Debug.Log("init daily mission");
        var allMissions = MissionManager.Find().missions.Where(e => e.highscores>=0);
        // A random index modulo the filtered count; the same index picks the marker and index / 5
        // the side to rotate to, so index 12 turns to side 2.
        var index = UnityEngine.Random.Range(0, int.MaxValue) % allMissions.ToArray().Length;
        rotator.RotateToSide(index / 5);
        activeMission = allMissions.ToArray()[index];
        SetupMissionForGift(activeMission);
        presentMarker.SetActive(true);
        // Parenting under the marker and resetting local position, rotation and scale puts the
        // present exactly on it.
        presentMarker.transform.parent = markers.markers[index].transform;
        presentMarker.transform.localPosition = Vector3.zero;
        presentMarker.transform.localRotation = Quaternion.identity;
        presentMarker.transform.localScale = Vector3.one;
    }

    void SetupMissionForGift(Mission mission)
    {
        mission.gifted = true;
        // These handlers are removed again in CompleteDailyMission.
        mission.onStart += MissionOnStart;
        mission.onEnded += MissionOnEnded;
        var blockSequence = mission.GetComponent<BlockIdDependendSequence>();
        // A random block entry of the mission; its blockId ties the bonus sequence to that block.
        var index = UnityEngine.Random.Range(0, int.MaxValue)%blockSequence.blocks.Length;
        sequence.blockId = blockSequence.blocks[index].blockId;
    }

    void MissionOnEnded(Mission mission, bool b)
    {
        sequence.activated = false;
    }

    void MissionOnStart(Mission mission)
    {
        sequence.activated = true;
    }

    [ContextMenu("Complete")]
    public void CompleteDailyMission()
    {
        if(activeMission)
        {
            activeMission.gifted = false;
            activeMission.onEnded -= MissionOnEnded;
            activeMission.onStart -= MissionOnStart;
            activeMission = null;
            presentMarker.SetActive(false);
        }

        // With 24 hours: completed 30 hours after the last, dailyProgress 2 becomes 3; after 50
        // hours it becomes 1.
        if((DateTime.Now-lastCompleteTime).TotalHours<2*hoursToNext)
        {
            dailyProgress++;
        }else
        {
            dailyProgress = 1;
        }
        lastCompleteTime = DateTime.Now;
        
        ApplyReward(dailyProgress - 1);
        // Saved at once, so the new streak and time do not wait for OnDestroy.
        Save();
    }

    void ApplyReward(int progress)
    {
        var index = Mathf.Clamp(progress, 0, rewards.Length - 1);
        rewards[index].Apply();
    }

    void Load()
    {
        // The default dates the last completion exactly hoursToNext ago, so a mission is available
        // at once.
        var value = PlayerPrefs.GetString("LastDailyMisisonCompleted", DateTime.Now.AddHours(-hoursToNext).ToString("o"));
        // The date is stored in the round-trip form, read whatever the device's culture; a date
        // stored by an earlier version is in the device's culture.
        if (!DateTime.TryParseExact(value, "o", CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out lastCompleteTime))
            lastCompleteTime = DateTime.Parse(value);
        dailyProgress = PlayerPrefs.GetInt("DailyProgress", 0);
    }

    void Save()
    {
        PlayerPrefs.SetString("LastDailyMisisonCompleted", lastCompleteTime.ToString("o"));
        PlayerPrefs.SetInt("DailyProgress", dailyProgress);
        PlayerPrefs.Save();
    }
}

/// <summary>
/// One day's payout; amounts of zero or less are skipped.
/// </summary>
[Serializable]
public struct DailyMissionReward
{
    public int coins;
    public int clovers;
    public int boosts;

    public void Apply()
    {
        if(coins>0)
        {
            PlayerData.coinsTotal += coins;
            // Coins and clovers are also reported through WalletHelper; boosts are not.
            WalletHelper.FormOperation("Deposite", coins, "Coins", "Daily mission", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
        }

        if(clovers>0)
        {
            // Clovers and boosts are added to ConsumableShopItem counts on scene objects found by
            // name, so those objects must exist when the reward is applied.
            var clover = GameObject.Find("CloverKeeper").GetComponent<ConsumableShopItem>();
            clover.count += clovers;
            WalletHelper.FormOperation("Deposite", clovers, "CoiClover", "Daily mission", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
        }

        if(boosts>0)
        {
            var boost = GameObject.Find("Boost").GetComponent<ConsumableShopItem>();
            boost.count += boosts;
        }
    }
}
