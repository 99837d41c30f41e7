/*
 * Moves its object from its start position toward a target along a spherical interpolation with a
 * squared rate over moveDuration, following the target as it moves. The component destroys itself
 * once disabled or once the target is gone.
 */
using UnityEngine;

public class Mover : MonoBehaviour
{
	public Transform target;

	private float moveTimer = 0;

	private Vector3 savedPos;

	public float orbitAngle = -9;
	public float moveDuration = 0.2f;

	void OnDisable()
	{
		Destroy(this);
	}

	void Start()
	{
		savedPos = position;
	}

	void FixedUpdate()
	{
		if (!target)
		{
			OnDisable();
			return;
		}

		moveTimer += Time.deltaTime;

		// With a moveDuration of 0.2 s and 0.1 s elapsed, the rate is 0.5, so the object has moved
		// a quarter of the way.
		float rate = moveTimer / moveDuration;
		float currentRate = rate * rate;

		Vector3 difference = Vector3.Slerp(savedPos, target.position, currentRate) - target.position;
		position = target.position + difference;
	}
}
