/*
 * When onDie reports WATER_DEATH, plays a particle splash. After time seconds, a one-shot timer
 * stops it, clears it and hides it.
 */
using UnityEngine;

public class WaterDeathSplash : MonoBehaviour
{

	const int WATER_DEATH = 3;

	void Start ()
	{
		Hero.Find().onDie += HandleHeroOnDie;
	}

	void HandleHeroOnDie (Hero arg1, int arg2)
	{
		if (arg2 == WATER_DEATH)
		{
			effect.SetActive(true);
			effect.particleSystem.Play(true);

			Timer.Create(time, false).onTimeUp += (obj =>
			{
				obj.Remove();
				effect.particleSystem.Stop(true);
				effect.particleSystem.Clear(true);
				effect.SetActive(false);		
			});

		}
	}

	public GameObject effect;
	public float time = 3;
	void Update ()
	{
	}
}
