/*
 * Tracks a three-part daily challenge on a timer. completedParts and nextTime are loaded in
 * OnEnable and saved in OnDestroy through PlayerPrefs. When all parts are done and nextTime has
 * passed, the parts are cleared and onAvailable fires; Refresh raises onCompleted and moves
 * nextTime a day ahead. critical, a day after nextTime, raises onReset each time it passes and is
 * re-armed.
 */
using UnityEngine;
using System;

public class DailyTaskTimedController : MonoBehaviour {

    /// <summary>
    /// isCompleted reads indices 0 to 2, so the array must hold three parts.
    /// </summary>
    public bool[] completedParts = new bool[3];
    public DateTime nextTime;
    public DateTime critical;
    /// <summary>
    /// Set by onAvailable and cleared by onCompleted; FixedUpdate checks it so onAvailable is not
    /// raised again each physics step.
    /// </summary>
    bool available;

    public event Action<DailyTaskTimedController> onRefresh = (a)=>{};
    public event Action<DailyTaskTimedController> onAvailable = (a)=>{};
    public event Action<DailyTaskTimedController> onReset = (a) => { };
    public event Action<DailyTaskTimedController> onCompleted = (a)=>{};

    public bool isCompleted
    {
        get { return completedParts[0] && completedParts[1] && completedParts[2]; }
    }

    public static DailyTaskTimedController Find()
    {
        return Finder.Find<DailyTaskTimedController>();
    }

    public void Save()
    {
        int partsBits = 0;
        for (int i = 0; i < completedParts.Length; i++)
        {
            // Part i goes to bit i; [true, false, true] packs to 5.
            partsBits |= (completedParts[i] ? 1 : 0) << i;
        }
        PlayerPrefs.SetInt("DailyState", partsBits);

        // ToBinary keeps the DateTime kind with the ticks, and FromBinary in Load restores it.
        var ticks = nextTime.ToBinary();

        PlayerPrefs.SetString("DailyNext", ticks.ToString());
    }

    public void Load()
    {
        var completedPartsInt = PlayerPrefs.GetInt("DailyState", 0);
        for (int i = 0; i < completedParts.Length; i++)
        {
            completedParts[i] = (completedPartsInt >> i & 1) == 1 ? true : false;
        }
        
        var str = PlayerPrefs.GetString("DailyNext");
        // With nothing saved nextTime stays at the minimum DateTime and counts as passed.
        if (!string.IsNullOrEmpty(str))
        {
            var ticks = Convert.ToInt64(str);
            nextTime = DateTime.FromBinary(ticks);
        }

        critical = GetNext(nextTime);
    }

    void OnEnable()
    {
        Load();
        onAvailable += (a) =>
        {
            available = true;
        };

        onCompleted += (a) => { available = false; };
    }

    void Start()
    {
        // A due or past time clears the parts of a completed challenge and announces availability.
        if (nextTime.CompareTo(DateTime.Now) <= 0)
        {
            bool completed = isCompleted;
            // completed is tested first, so an unfinished challenge keeps its parts while
            // onAvailable is still raised.
            for (int i = 0; completed && i < completedParts.Length; i++)
            {
                completedParts[i] = false;
            }
            onAvailable(this);
        }
    }

    void OnDestroy()
    {
        Save();
    }


    [ContextMenu("Refresh")]
    public void Refresh()
    {
        onRefresh(this);
        // Only a finished challenge past nextTime is closed; nextTime then moves to a day from now
        // and critical a day after that.
        if (isCompleted && nextTime.CompareTo(DateTime.Now) <= 0)
        {
            onCompleted(this);
            nextTime = GetNext(DateTime.Now);
            critical = GetNext(nextTime);
        }
    }

    public DateTime GetNext(DateTime time)
    {
      // 10:00 maps to 10:00 the next day.
      return  time.AddDays(1);
    }

    [ContextMenu("Objective")]
    void Objective()
    {
        // Debug action: marks every part done and refreshes as if the challenge were finished.
        for (int i = 0; i < completedParts.Length; i++)
        {
            completedParts[i] = true;
        }
        Refresh();
    }

    void FixedUpdate()
    {
        // Catches nextTime passing while the game runs; available blocks repeats until onCompleted
        // clears it.
        if (isCompleted && nextTime.CompareTo(DateTime.Now) <= 0 && available == false)
        {
            for (int i = 0; i < completedParts.Length; i++)
            {
                completedParts[i] = false;
            }
            
            onAvailable(this);
        }

        if (critical.CompareTo(DateTime.Now) <= 0)
        {
            // Re-armed a day from now, not from its old value.
            critical = GetNext(DateTime.Now);
            onReset(this);
        }

    }
}
