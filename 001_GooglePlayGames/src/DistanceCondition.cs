/*
 * Passes each time the run distance, plus the hero's distance to the position, has moved another
 * distance units past the last spawn mark.
 */
using UnityEngine;

public class DistanceCondition : BonusCondition 
{
    public float distance = 100f;

    private float lastSpawned = 0;
    
    Hero hero;
    PlayerStatistics statistic;

    override public bool IsSatisfied(Vector3 position)
    {
        if (!hero)
        {
            hero = Hero.Find();
            statistic = Finder.Find<PlayerStatistics>();
            // Only the hero's death resets the mark.
            hero.onDead += (Hero a) => { lastSpawned = 0; };
        }

        bool spawn = (statistic.distanceInRun + Vector3.Distance(position, hero.position) - lastSpawned) >= distance;
        if (spawn)
        {
            // The mark moves by exactly distance, not up to the current total. With distance 100
            // and a total of 250, the mark goes from 0 to 100, so the next call passes too.
            lastSpawned = distance + lastSpawned;
        }

        return spawn;
    }
}
