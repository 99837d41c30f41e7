using UnityEngine;

/// <summary>
/// The player's opt-in to local notifications, kept in PlayerPrefs.
/// </summary>
public static class NotificationManager
{
    const string KEY = "NotificationsEnabled";

    public static bool Enabled
    {
        get { return PlayerPrefs.GetInt(KEY, 0) == 1; }
    }

    public static void TurnOn()
    {
        PlayerPrefs.SetInt(KEY, 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Also drops the notifications already scheduled.
    /// </summary>
    public static void TurnOff()
    {
        PlayerPrefs.SetInt(KEY, 0);
        PlayerPrefs.Save();
        EtceteraAndroid.cancelAllNotifications();
    }
}
