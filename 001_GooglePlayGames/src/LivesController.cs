using System;
using System.Collections.Generic;
using System.Globalization;

using UnityEngine;

/// <summary>
/// Player lives controller.
/// </summary>
public class LivesController : MonoBehaviour {

    // PUBLIC MEMBERS

    /// <summary>
    /// Lives dialog to show when all hives are lost. Could be null.
    /// </summary>
    public UIDialog livesDialog;

    /// <summary>
    /// Maximum lives amount.
    /// </summary>
    public int maximumAmount = 5;

    /// <summary>
    /// Minutes to restore next lives point.
    /// <see cref="times"/>
    /// <see cref="Die"/>
    /// </summary>
    public int[] minutesToRestore = new int[] { 5, 28, 30, 35, 40 };


    // PRIVATE MEMBERS

    const int MIN_SECS_TO_NOTIFY = 5 * 60;
    const string NOTIFICATION_ID = "LivesNotification";
    Action dialogCloseCallback;

    /// <summary>
    /// Restoring times.
    /// </summary>
    List<DateTime> times = new List<DateTime>();

    /// <summary>
    /// Returns instance.
    /// </summary>
    /// <returns>Instance or null.</returns>
    public static LivesController Find()
    {
        return Finder.Find<LivesController>();
    }

    /// <summary>
    /// Gets bool value indicating if player has maximum lives amount.
    /// </summary>
    /// <value><c>true</c> if full; otherwise, <c>false</c>.</value>
    public bool full
    {
        get
        {
            return this.lives >= this.maximumAmount;
        }
    }

    /// <summary>
    /// Gets or sets the lives amount.
    /// </summary>
    /// <value>The lives.</value>
    public int lives
    {
        get
        {
            return PlayerData.lives;
        }

        set
        {
            PlayerData.lives = value;
        }
    }

    /// <summary>
    /// The stored notification is cancelled before loading because the player is back in the game;
    /// OnDestroy and OnApplicationPause re-register it.
    /// </summary>
    void Start()
    {
        this.UnregisterNotification();
        this.Load();

        Hero.Find().onDead += (a) => { this.Die(); };
    }

    void OnDestroy()
    {
        this.Save();
        this.RegisterNotification();
    }

    void RegisterNotification()
    {
        // Only a player with no lives left gets a reminder, timed to the last pending restore
        // time, which is the latest one since Die appends times in order.
        if (this.lives <= 0 && times.Count > 0 && NotificationManager.Enabled)
        {
            this.UnregisterNotification();
            long seconds = (long)(this.times[this.times.Count - 1] - DateTime.Now).TotalSeconds;
            // A restore time already past or under five minutes away still schedules the reminder
            // at least MIN_SECS_TO_NOTIFY (300 seconds) ahead.
            if (seconds < MIN_SECS_TO_NOTIFY)
            {
                seconds = MIN_SECS_TO_NOTIFY;
            }

            var id = EtceteraActionManager.LivesNotification(seconds, "BrideTix", "You now have full lives! Tap here to continue your adventure", string.Empty);
            Debug.Log(string.Format("Notification {0} at: {1}", id, DateTime.Now.AddSeconds(seconds)));
            // The id is persisted so a later session can cancel this notification in
            // UnregisterNotification.
            PlayerPrefs.SetInt(NOTIFICATION_ID, id);
            PlayerPrefs.Save();
        }
    }

    void OnApplicationPause(bool state)
    {
        if (state)
        {
            this.RegisterNotification();
        }
        else
        {
            this.UnregisterNotification();
        }
    }

    void UnregisterNotification()
    {
        int id = PlayerPrefs.GetInt(NOTIFICATION_ID);
        Debug.Log("UnregisterNotification: " + id);
        EtceteraActionManager.CloseNotification(id);
    }

    /// <summary>
    /// Gets the lives.
    /// </summary>
    /// <param name="amount">Amount.</param>
    public void GetLives(int amount)
    {
        // Lives are capped at maximumAmount; reaching the cap drops every pending restore time, so
        // GetTimeToRefill shows "FULL".
        this.lives += amount;
        if (this.lives >= this.maximumAmount)
        {
            this.lives = this.maximumAmount;
            this.times.Clear();
        }

        this.Save();
    }


    /// <summary>
    /// Kills player one time.
    /// </summary>
    public void Die()
    {
        // Lives can go below zero here; no lower bound is applied.
        this.lives--;
        if (lives < maximumAmount)
        {
            var date = DateTime.Now;

            // Defining next lives point restoring time.
            var time = this.minutesToRestore[Mathf.Clamp(this.times.Count, 0, this.minutesToRestore.Length - 1)];
            date = date.AddMinutes(time);
            this.times.Add(date);
        }

        this.Save();
    }

    /// <summary>
    /// Tries to play.
    /// </summary>
    /// <returns><c>true</c>, if to play was tryed, <c>false</c> otherwise.</returns>
    public bool TryToPlay(Action dialogCallback)
    {
        // When no dialog is assigned, the call only returns false and the callback is dropped.
        if (this.lives <= 0)
        {
            if (this.livesDialog)
            {
                this.dialogCloseCallback = dialogCallback;
                UIDialog.onClose += this.HandleUIDialogonClose;
                EventDispatcher.CallEvent(AnalitycsEvents.ShopOpened.ToString(), new Dictionary<string, string> { { "source", UIStatesController.Find().LastActive }, { "type", this.livesDialog.dialogStateName } });
                this.livesDialog.Show();
            }

            return false;
        }

        return true;
    }

    void HandleUIDialogonClose(UIDialog obj)
    {
        // The handler is shared by all dialogs, so other dialogs closing are ignored by name and
        // it stays subscribed until the lives dialog closes.
        if (obj.name != this.livesDialog.name)
            return;

        // The callback runs only if the dialog left the player with at least one life.
        if (this.dialogCloseCallback != null && this.lives > 0)
        {
            this.dialogCloseCallback();
        }

        UIDialog.onClose -= this.HandleUIDialogonClose;
    }

    /// <summary>
    /// Gets the time to refill.
    /// </summary>
    /// <returns>The time to refill.</returns>
    public string GetTimeToRefill()
    {
        string result = "FULL";

        if (this.times.Count > 0)
        {
            // The difference is negative while the restore time is still ahead, so the minus signs
            // are stripped for display. Only minutes and seconds are shown; hours are dropped, so
            // 1:05:30 left shows "05:30".
            var diff = DateTime.Now - this.times[0];
            result = diff.ToString().Remove(0, this.maximumAmount - 1).Remove(5);
            result = string.Format("{0}:{1}",
                                   diff.Minutes.ToString("D2").Replace("-", string.Empty),
                                   diff.Seconds.ToString("D2").Replace("-", string.Empty));
        }

        return result;
    }
    
    void FixedUpdate()
    {
        if (this.times.Count > 0)
        {
            // Only the earliest restore time is checked each step, so several expired times are
            // drained one per FixedUpdate.
            if ((DateTime.Now - this.times[0]).Ticks > 0)
            {
                // If GetLives reaches the cap it clears the list, so the count is checked again
                // before removing.
                GetLives(1);
                if (this.times.Count > 0)
                    this.times.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// Save this instance.
    /// </summary>
    void Save()
    {
        PlayerPrefs.SetInt("TimesCount", this.times.Count);
        for (int i = 0; i < this.times.Count; i++)
        {
            // Times are stored as "Times_00", "Times_01" and so on in the round-trip form, which
            // Load parses back whatever the device's culture.
            PlayerPrefs.SetString("Times_" + i.ToString("D2"), this.times[i].ToString("o"));
        }

        PlayerData.Save();

        PlayerPrefs.Save();
    }

    [ContextMenu("Clear")]
    void ClearLives()
    {
        lives = 0;
    }

    void Load()
    {
        var count = PlayerPrefs.GetInt("TimesCount", 0);
        // No saved restore times is treated as full lives, which also resets lives that PlayerData
        // held.
        if (count == 0)
        {
            this.lives = this.maximumAmount;
        }

        for (var i = 0; i < count; i++)
        {
            DateTime dt;
            // A time stored by an earlier version is in the device's culture.
            string stored = PlayerPrefs.GetString("Times_" + i.ToString("D2"));
            if (DateTime.TryParseExact(stored, "o", CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out dt) || DateTime.TryParse(stored, out dt))
            {
                this.times.Add(dt);
            }
            else
            {
                // A stored time that fails to parse quits the application.
                Application.Quit();
            }
        }
    }
}
