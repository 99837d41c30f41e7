/*
 * Each physics step pushes the active speedup's bonus, times the active brake's factor, to
 * SpeedCurve as its extra speed. Speedup resets the brake before starting the speedup, and Break
 * only brakes.
 */
using UnityEngine;

public class SpeedupStarter : MonoBehaviour
{
	public SpeedBase activeSpeedup;
	public BreakBase activeBreak;
	public SpeedCurve curve;

	Hero hero;

    // Use this for initialization
    void Start()
    {
        hero = Hero.Find();
       
        hero.onReset += a =>
	    {
	        if (activeSpeedup)
	        {
                activeSpeedup.Reset();
	        }
	    };
}

	void FixedUpdate()
    {
		SpeedCurve.additionalSpeed = GetCurrentSpeed ();
    }

	public void Speedup()
	{
	    if (activeBreak)
	    {
            activeBreak.Reset();
	    }

		if (activeSpeedup)
		activeSpeedup.StartSpeedup();
	}

	public void Break()
	{
		if (activeBreak)
		activeBreak.Break();
	}

	public float GetCurrentSpeed()
	{
        // A factor of 0 also resets the speedup, so its bonus starts from zero again.
        if (activeBreak.GetBreakFactor() == 0)
        {
            activeSpeedup.Reset();
        }

		return	(activeSpeedup.GetSpeedBonus()) * activeBreak.GetBreakFactor() ;
	}
}
