/*
 * Fires one task event for each whole unit of run distance gained since the last physics step, and
 * only while the hero is alive.
 */
using UnityEngine;

public class DistanceIncreaseEvent : TaskEvent
{
	private int last;

    private PlayerStatistics statistics;
	
    void OnEnable()
    {
        last = 0;

        statistics = Finder.Find<PlayerStatistics>();
    }

    void Start()
    {
        // A death clears the run distance, so counting starts again from 0.
        Hero.Find().onDead += (Hero a) => { last = 0; };
    }

	void FixedUpdate () 
	{
        if (last < (int)statistics.distanceInRun && Hero.Find().alive)
        {
            // With last 12 and distance 15.7, this fires three events and sets last to 15.
            var count = (int)statistics.distanceInRun - last;

            for (int i = 0; i < count; i++)
			{
				OnEvent ();
			}
		
			last = (int)statistics.distanceInRun;
        }
	}
}
