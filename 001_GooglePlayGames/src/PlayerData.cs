/*
 * Holds the player's progress and settings in static fields and persists them to PlayerPrefs. Save
 * writes the stored fields and the total play time, then folds the seconds counted since the last
 * save into the saved total. Load reads the fields back with defaults, records the first-run date
 * once, and sets the starting mission index from the number of missions done.
 */
using System;
using System.Globalization;
using UnityEngine;
using System.Xml.Serialization;

public class PlayerData
{
    public static int highscore;
    public static int coinsTotal;
    public static int coinsMax;

    /// <summary>
    /// Is 2 before any Load; Load falls back to 5 when nothing is stored.
    /// </summary>
    public static int deathSaveCount = 2;
    public static int xp;
    public static int magicBoxesCount;
    public static int lastScore;
    public static int lastCoins;
    public static int finalizedScore;
    public static int lastXP;
    public static int doneMissions;

    public static int startMissionIndex;
    public static int sound = 1, music = 1;
    public static int lives;

    public static DateTime firstRunDate;
    /// <summary>
    /// Play time as of the last Save; timeInSecondsThis holds the seconds added since then.
    /// </summary>
    private static ulong timeInSeconds;
    public static ulong timeInSecondsThis;

    public static string startInfo;

    /// <summary>
    /// Total play time in seconds: the saved total plus the seconds counted since it was saved.
    /// </summary>
    public static double nowSecondsTotal
    {
        get
        {
            return timeInSeconds + timeInSecondsThis;
        }
    }

    public static void Save()
    {
        PlayerPrefs.SetInt("Highscore", highscore);
        PlayerPrefs.SetInt("CoinsTotal", coinsTotal);
        PlayerPrefs.SetInt("CoinsMax", coinsMax);
        PlayerPrefs.SetString("StartInfo", startInfo);
        PlayerPrefs.SetInt("DeatSaveItem", deathSaveCount);
        PlayerPrefs.SetInt("MagicBoxCount", magicBoxesCount);
        PlayerPrefs.SetInt("Experiecnce", xp);
        PlayerPrefs.SetInt("Sound", sound);
        PlayerPrefs.SetInt("Music", music);
        PlayerPrefs.SetInt("MissionsDone", doneMissions);
        PlayerPrefs.SetInt("Lives", lives);
        // Written as text because PlayerPrefs has no 64-bit integer type. The session counter is
        // then folded in, so the next Save does not count it twice. Example: 3600 saved plus 120
        // since gives 3720 and 0.
        PlayerPrefs.SetString("SecondsInGame", (timeInSeconds + timeInSecondsThis).ToString());
        timeInSeconds += timeInSecondsThis;
        timeInSecondsThis = 0;
        PlayerPrefs.Save();
    }
    public static void Load()
    {
        highscore = PlayerPrefs.GetInt("Highscore", 0);
        coinsTotal = PlayerPrefs.GetInt("CoinsTotal", 0);
        coinsMax = PlayerPrefs.GetInt("CoinsMax", 0);
        startInfo = PlayerPrefs.GetString("StartInfo", string.Empty);
        deathSaveCount = PlayerPrefs.GetInt("DeatSaveItem", 5);
        magicBoxesCount = PlayerPrefs.GetInt("MagicBoxCount", 0);

        sound = PlayerPrefs.GetInt("Sound", 1);
        music = PlayerPrefs.GetInt("Music", 1);

        xp = PlayerPrefs.GetInt("Experiecnce", 0);
        doneMissions = PlayerPrefs.GetInt("MissionsDone", 0);
        lives = PlayerPrefs.GetInt("Lives", 10);
        // An empty store gives 0; stored text that is not a whole number makes Parse throw.
        timeInSeconds = ulong.Parse(PlayerPrefs.GetString("SecondsInGame", "0"));

        // The first run is written once, in round-trip form, and later loads leave it unchanged.
        if (!PlayerPrefs.HasKey("FirstRun"))
        {
            PlayerPrefs.SetString("FirstRun", DateTime.Now.ToString("o"));
            PlayerPrefs.Save();
        }

        // Stored in the round-trip form, read whatever the device's culture; a date stored by an
        // earlier version is in the device's culture.
        string firstRun = PlayerPrefs.GetString("FirstRun", DateTime.Now.ToString("o"));
        if (!DateTime.TryParseExact(firstRun, "o", CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out firstRunDate))
            firstRunDate = DateTime.Parse(firstRun);

        // Example: 3 missions done gives a start index of 3.
        startMissionIndex = doneMissions;

        SoundClipWrap.enableSounds = (sound == 1);
    }
}
