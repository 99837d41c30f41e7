/*
 * Moves a pooled object from where it was enabled to the hero's attractor target, easing in by the
 * squared rate, then deactivates it and returns it to the pool.
 */
using UnityEngine;

public class Attractor : MonoBehaviour
{
	public Vector3 startPos;
	public float time = 0.1f;
	private float lerp;

	private float timer;

	void OnEnable()
	{
		timer = 0;

		startPos = position;
	}

	void FixedUpdate()
	{
		Vector3 target = Hero.Find().attractorTarget.position;
		float rate = timer / time;
		position = Vector3.Lerp(startPos, target, rate * rate);

		if (timer >= time)
		{
			gameObject.SetActive(false);
			SceneResources.Push(gameObject);
		}

		timer += Time.deltaTime;
	}
}
