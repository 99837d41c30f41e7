// Stand-in for Prime31 Etcetera (Android): native alert, review and progress dialogs and local notifications, kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps dialogs and notifications in static fields, unlike the plugin, which opens native Android
/// dialogs; presses come only through Answer, which matches buttons (entries from index 2 on),
/// closes the dialog and raises the manager's event on a posted callback.
/// </summary>
public static class EtceteraAndroid
{
    // The native dialog on screen: its title, message and buttons; null when none is open.
    public static string[] alert;
    public static string progress;
    public static readonly Dictionary<int, string> notifications = new Dictionary<int, string>();
    static int lastId;

    public static void initTTS()
    {
    }

    public static void showAlert(string title, string message, string positiveButton, string negativeButton)
    {
        alert = new[] { title, message, positiveButton, negativeButton };
    }

    public static void askForReviewNow(string title, string message, bool isAmazonAppStore = false)
    {
        alert = new[] { title, message, "Rate", "Later", "Never" };
    }

    public static void showProgressDialog(string title, string message)
    {
        progress = title + ": " + message;
    }

    public static void hideProgressDialog()
    {
        progress = null;
    }

    public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData)
    {
        notifications[++lastId] = title + ": " + subtitle + " in " + secondsFromNow + " s";
        return lastId;
    }

    public static void checkForNotifications()
    {
    }

    public static void cancelNotification(int notificationId)
    {
        notifications.Remove(notificationId);
    }

    public static void cancelAllNotifications()
    {
        notifications.Clear();
    }

    // The user presses a button of the open dialog; the plugin's event brings it on the next frame.
    public static bool Answer(string button)
    {
        if (alert == null || Array.IndexOf(alert, button, 2) < 0)
        {
            return false;
        }
        bool review = alert.Length > 4;
        alert = null;
        Engine.Post(() => EtceteraAndroidManager.Raise(button, review));
        return true;
    }
}

public class EtceteraAndroidManager : MonoBehaviour
{
    public static event Action<string> alertButtonClickedEvent = (b) => { };
    public static event Action askForReviewDontAskAgainEvent = () => { };
    public static event Action askForReviewRemindMeLaterEvent = () => { };
    public static event Action askForReviewWillOpenMarketEvent = () => { };

    internal static void Raise(string button, bool review)
    {
        if (!review)
        {
            alertButtonClickedEvent(button);
        }
        else
        {
            (button == "Rate" ? askForReviewWillOpenMarketEvent : button == "Later" ? askForReviewRemindMeLaterEvent : askForReviewDontAskAgainEvent)();
        }
    }
}
