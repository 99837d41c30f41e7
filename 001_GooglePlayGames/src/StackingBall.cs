/*
 * Ball obstacle that clones itself: Instantiate makes an active copy at the given pose with a
 * fresh trail instance parented under it. Remove destroys both the trail and the ball.
 */
using UnityEngine;

public class StackingBall : Obstacle
{
	public GameObject trailPrefab;

	private GameObject trail;

	public StackingBall Instantiate(Vector3 position, Quaternion rotation)
	{
		var cloneObject = MonoBehaviour.Instantiate(gameObject, position, rotation, null);
		cloneObject.SetActive(true);
		cloneObject.transform.position = position;
		var clone = cloneObject.GetComponent<StackingBall>();
		clone.trail = MonoBehaviour.Instantiate(trailPrefab, position, rotation, null);
		clone.trail.transform.parent = clone.transform;

		return clone;
	}

	public void Remove()
	{
		Destroy(trail);
		Destroy(gameObject);
	}
}
