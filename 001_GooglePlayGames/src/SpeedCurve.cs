/*
 * Sets the hero's speed from a curve over run time plus a smoothly changing extra speed.
 * FixedUpdate advances time by growScale while the hero is alive and can move, caps it at maxTime,
 * and sets speed to the curve value times increaseRate plus additionalSpeed. rate is the curve
 * value relative to its value at 0. Setting additionalSpeed starts a 0.5-second timer that eases
 * toward the new target. Death and birth both clear the extra speed.
 */
using System;
using UnityEngine;

public class SpeedCurve : MonoBehaviour
{
    public AnimationCurve speedCurve;
    private static readonly float CHANGE_TIME = .5f;

    public float time;
    private Hero hero;

    public static float growScale;

	public float maxTime = 200;
	public float maxAdditionalSpeed = 3;

	private float increaseRate = 1f;

	private static float addSpeedVal;

	static float addSpeedTarget;
	public static float additionalSpeed
	{ 
		get
		{ 
			return addSpeedVal;
			
		}
		set
		{
			// A value equal to the current value or the pending target starts no timer, so setting
			// the same value every step does not pile up timers. Example: from 0, setting 2 twice
			// starts one timer.
			if (value != addSpeedVal && value != addSpeedTarget)
			{
				float initial = addSpeedVal;
				addSpeedTarget = value;
				var timer = Timer.Create(CHANGE_TIME, false);
				timer.onTimeUp += timer1 =>
				{
					addSpeedVal = addSpeedTarget;
					timer1.Remove();

				};

				timer.OnTick += (timer2, f) =>
				{
					addSpeedVal = Mathf.Lerp(initial, addSpeedTarget, timer2.rate);
				};
			}
		}
	}

	public event System.Action<SpeedCurve> onTimeShifted = a=>{};

	public static float rate = 1f;

	public static SpeedCurve Find()
	{ 
		return Finder.Find<SpeedCurve>();
    }

	void Start()
	{
		hero = Hero.Find();
		hero.onDie += HandleHeroOnDie;
        hero.onBorn += HandleHeroOnBorn;
    }

    private void HandleHeroOnBorn(Hero obj)
    {
        additionalSpeed = 0;
        increaseRate = 1f;
    }

	private void HandleHeroOnDie(Hero arg1, int arg2)
	{
		increaseRate = 1f;
		additionalSpeed = 0;
	}

	public void ShiftTime(float shift)
	{
        time = Mathf.Clamp(time + shift, 0, maxTime);

        hero.movement.speed = speedCurve.Evaluate(time) * increaseRate + additionalSpeed; 

		rate = speedCurve.Evaluate(time) / speedCurve.Evaluate(0);

	    onTimeShifted (this);
	}

	void FixedUpdate()
	{
		if (Hero.Find().alive && Movement.canMove)
		{
			time += Time.deltaTime * growScale;
					
		}
		if (time > maxTime)
		{
			time = maxTime;
		}

	    hero.movement.speed = speedCurve.Evaluate(time) * increaseRate + additionalSpeed; 
		
		rate = speedCurve.Evaluate(time) / speedCurve.Evaluate(0);

		PlayerStatistics.bonusMul = additionalSpeed / maxAdditionalSpeed * (PlayerStatistics.maxBonusMul - 1);
	}

	public float GetSpeed()
	{
		return speedCurve.Evaluate(time) * increaseRate + additionalSpeed;
	}

}
