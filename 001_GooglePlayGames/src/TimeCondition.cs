/*
 * Becomes true once its timer runs out, and reports that only to the next IsSatisfied call. That
 * call uses up the result and restarts the timer. The hero's birth also clears the result and
 * restarts the timer.
 */
using UnityEngine;

public class TimeCondition : BonusCondition 
{
    public float time;

    private Timer timer;
    private Hero hero;
    private bool isSatisfied;

    void Start()
    {
        timer = Timer.Create(time, false);
        timer.onTimeUp += HandleTimeronTimeUp;

        if (!hero)
        {
            hero = Hero.Find();
            hero.onBorn += HandleHeroonBorn;
        }
    }

    void HandleTimeronTimeUp (Timer obj)
    {
        isSatisfied = true;
    }

    void HandleHeroonBorn (Hero obj)
    {
        isSatisfied = false;
        timer.SetTime(time);
    }

    override public bool IsSatisfied(Vector3 position)
    {
        // Reading uses up the flag: after one time-up, two calls return true and then false.
        bool wasSatisfied = isSatisfied;
        if (isSatisfied)
        {
            isSatisfied = false;
            timer.SetTime(time);
        }
        return wasSatisfied;
    }
}
