/*
 * Issues daily task sequences in rotation. Once a day has passed since the last issue it adds the
 * current sequence to the bonus scenario and disables itself; when that sequence finishes it
 * removes it, moves to the next one with wrap-around and re-enables itself. Issue time and index
 * live in PlayerPrefs, loaded in Awake and saved in OnDestroy.
 */
using UnityEngine;
using System;

public class DailyTaskController : MonoBehaviour
{

    public int currentSequenceIndex = 0;

    public DailyTaskBonusSequence[] sequences = new DailyTaskBonusSequence[0];

    DateTime lastTaskIssueDate = new DateTime();

    string playerPrefsDateKey
    {
        get
        {
            // The GameObject name in the key keeps differently named controllers apart.
            return this.gameObject.name + " date ticks";
        }
    }

    string playerPrefsSequenceIndexKey
    {
        get
        {
            return this.gameObject.name + " sequence index";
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

    private void Save()
    {
        PlayerPrefs.SetString(playerPrefsDateKey, lastTaskIssueDate.Ticks.ToString());
        PlayerPrefs.SetInt(playerPrefsSequenceIndexKey, currentSequenceIndex);
    }

    private void Load()
    {
        // With nothing saved the date is tick 0, so the first Update issues a task at once.
        var saved = Convert.ToInt64(PlayerPrefs.GetString(playerPrefsDateKey, 0.ToString()));
        lastTaskIssueDate = new DateTime(saved);
        currentSequenceIndex = PlayerPrefs.GetInt(playerPrefsSequenceIndexKey, 0);
    }

    void Update()
    {
        TryIssueNewTask();
    }

    void TryIssueNewTask()
    {
        // Days counts whole days, so 23 hours 59 minutes gives 0 and waits.
        if ((DateTime.Now - lastTaskIssueDate).Days < 1)
        {
            return;
        }

        lastTaskIssueDate = DateTime.Now;

        var sequence = sequences[currentSequenceIndex];
        sequence.onFinish += OnSequenceFinished;
        sequence.Setup();
        BonusScenario.Find().AddSequence(sequence);
        // Disabling stops Update, so no new task is issued until OnSequenceFinished re-enables it.
        enabled = false;
    }

    void OnSequenceFinished(DailyTaskBonusSequence finishingSequence)
    {
        finishingSequence.onFinish -= OnSequenceFinished;
        BonusScenario.Find().RemoveSequence(finishingSequence);
        // With 3 sequences, index 2 wraps to 0.
        currentSequenceIndex = (++currentSequenceIndex) % sequences.Length;
        enabled = true;
    }

    [ContextMenu("Clear data")]
    void ClearData()
    {
        PlayerPrefs.DeleteKey(playerPrefsDateKey);
        PlayerPrefs.DeleteKey(playerPrefsSequenceIndexKey);
    }
}
