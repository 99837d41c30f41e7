/*
 * Counts combo hits within a cooldown window and adds a score for each hit. Each DoCombo restarts
 * or creates a timer for comboCooldown. When the timer runs out, the counter resets; the
 * accumulated score resets only when the hero is born.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimpleCombo : Combo
{
    [System.Serializable]
    public class ComboPart
    {
        public int counter;
        public int score;
    }

    public float comboCooldown = 2f;

    public int score = 0;

    public List<ComboPart> comboParts;

    public int comboCounter;

    private Timer timer;

    void Start()
    {
        Hero.Find().onBorn += HandleonBorn;
    }

    void HandleonBorn(Hero obj)
    {
        comboCounter = 0;
        score = 0;
    }

    public override void DoCombo(string info)
    {
        base.DoCombo(info);

        if (timer)
            timer.SetTime(comboCooldown);
        else
        {
            timer = Timer.Create(comboCooldown);
            timer.onTimeUp += HandleTimeronTimeUp;
        }

        comboCounter++;
        score += GetScore(comboCounter);
    }

    public override void ResetCombo()
    {
        if (timer)
        {
            timer.Remove();
            timer = null;
        }

        comboCounter = 0;
    }

    void HandleTimeronTimeUp(Timer obj)
    {
        ResetCombo();
    }

    /// <summary>
    /// comboParts must be non-empty and sorted by counter. The method returns the score of the last
    /// part not exceeding counter; for example, with parts (1,10) and (3,20), counters 1–2 give 10
    /// and 3 or more give 20.
    /// </summary>
    public int GetScore(int counter)
    {
        for (int i = 1; i < comboParts.Count; i++)
        {
            if(comboParts[i].counter > counter)
                return comboParts[i - 1].score;
        }

        return comboParts[comboParts.Count - 1].score;
    }

    void OnGUI()
    {
        GUILayout.BeginVertical("Box");

        GUILayout.Label("Combo score: " + score);

        GUILayout.EndVertical();
    }
}
