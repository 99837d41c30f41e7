/*
 * Mirrors one Google Play Games achievement onto a local Task and keeps task, stored and server
 * progress in step. Progress is read from and written into the task, so nothing but the task holds
 * it. Start hooks the task's events and an optional preceding achievement to Sync, then loads the
 * stored value. Sync reports to PlayServicesController and writes PlayerPrefs, and onAchieved
 * fires when progress reaches 1.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Achivement : MonoBehaviour
{
    public Task task;
    public string achivementId;
    public Achivement prevAchievement;
    public float prevProgress;
    /// <summary>
    /// Get gives 1 when the task is completed, but for a CountTask with Greater the ratio
    /// counter/(target+1) replaces that value; with target 5, a counter of 3 gives 0.5 and a
    /// counter of 6 or more clamps to 1. Any other compare kind only ever gives 0 or 1.
    /// </summary>
    public float progress
    {
        get
        {
            var result = 0f;
            if (task.completed)
            {
                result = 1f;
            }
            if (task is CountTask)
            {
                var countTask = task as CountTask;
                switch (countTask.compare)
                {
                    case CompareFunc.Greater:
                        result = (float)countTask.counter / (countTask.target + 1);
                        break;
                    default:
                        break;
                }
            }
            return Mathf.Clamp01(result);
        }


        // Set is the getter's inverse with truncation: with target 5, the value 0.5 sets counter
        // 3, while 0.4 gives (int)2.4 = 2, which reads back as 0.333. A value of 1 or more marks
        // the task completed, but a value below 1 never clears it.
        set
        {
            if (value >= 1)
            {
                task.completed = true;
            }
            if (task is CountTask)
            {
                var countTask = task as CountTask;
                switch (countTask.compare)
                {
                    case CompareFunc.Greater:
                        countTask.counter = (int)((countTask.target + 1) * value);
                        break;
                    default:
                        break;
                }
            }
        }
    }

    public event Action onAchieved = () => { };

    /// <summary>
    /// True when progress differs from the value acknowledged by the last successful report.
    /// </summary>
    private bool changed
    {
        get
        {
            return Mathf.Abs(lastProgress - progress) > float.Epsilon;
        }
    }

    IAchievement achievenetData;
    public bool updateOnProgress;
    float lastProgress;
    IAchievement achivementObj;

    void Start()
    {
        if (updateOnProgress)
            task.onEvent += task1 =>
            {
                Sync();
            };
        task.onStatusChanged += (task1 =>
        {
            Sync();
        });
        // After the preceding achievement is achieved, progress is raised to at least prevProgress
        // and never lowered.
        if (prevAchievement)
            prevAchievement.onAchieved += () =>
            {
                progress = Mathf.Max(prevProgress, progress);
                Sync();
            };
        Load();
    }

    /// <summary>
    /// Merges a server record: null is ignored, and a completed record forces progress to 1 and
    /// raises onAchieved. Either way the result is stored.
    /// </summary>
    public void Sync(IAchievement achivement)
    {
        if (achivement != null)
        {
            achivementObj = achivement;
            if (achivementObj.completed)
            {
                progress = 1;
                onAchieved();
            }
            else
            {
                // Server progress only ever raises local progress. Nothing is reported here.
                progress = Mathf.Max((float)achivementObj.percentCompleted / 100f, progress);
            }
            Save();
        }
    }

    public void Sync()
    {
        // Nothing is reported or saved until the preceding achievement reaches 1.
        if (prevAchievement && prevAchievement.progress < 1)
        {
            return;
        }
        SyncWithGoogle();
        Save();
    }

    #region save&load
    private void Save()
    {
        PlayerPrefs.SetFloat(achivementId, progress);
        PlayerPrefs.Save();
    }

    private void Load()
    {
        // The value is stored under the achievement id, and only an exact 1 counts as achieved on
        // load.
        progress = PlayerPrefs.GetFloat(achivementId, 0);
        if (progress == 1)
        {
            onAchieved();
        }
    }
    #endregion

    private void SyncWithGoogle()
    {
        // Reporting stops once the server record is known to be completed.
        if (achivementObj == null || achivementObj.completed == false)
            PlayServicesController.ReportAchivement(achivementId, progress, suc =>
            {
                if (suc)
                {
                    // lastProgress is the progress last reported, so completion is told once.
                    if (progress == 1 && changed)
                    {
                        onAchieved();
                        EventDispatcher.CallEvent(AnalitycsEvents.GpgsAchivementOpened.ToString(), new Dictionary<string, string> { { "achivement", achivementId } });
                    }
                    lastProgress = progress;
                }
            });
    }

    #region server
    [ContextMenu("ResetAchivement")]
    void ResetServer()
    {
        StartCoroutine(ResetWWW());
    }

    /// <summary>
    /// Polls once per frame until the request is done, then logs either the error or the response
    /// body.
    /// </summary>
    System.Collections.IEnumerator ResetWWW()
    {
        string request = string.Format("https://www.googleapis.com/games/v1management/achievements/{0}/reset", achivementId);
        WWW www = new WWW(request);

        while (!www.isDone)
        {
            yield return null;
        }
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
        }
        else
        {
            Debug.Log(www.text);
        }
    }
    #endregion
}
