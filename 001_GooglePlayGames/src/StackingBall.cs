using UnityEngine;

public class StackingBall : Obstacle
{
	public GameObject trailPrefab;

	private GameObject trail;

	/// <summary>
	/// Clones this ball and gives the clone its own trail, parented to the clone so the trail
	/// follows it. Remove destroys both.
	/// </summary>
	public StackingBall Instantiate(Vector3 position, Quaternion rotation)
	{
		var obj = MonoBehaviour.Instantiate(gameObject, position, rotation, null);
		obj.SetActive(true);
		obj.transform.position = position;
		var component = obj.GetComponent<StackingBall>();
		component.trail = MonoBehaviour.Instantiate(trailPrefab, position, rotation, null);
		component.trail.transform.parent = component.transform;

		return component;
	}

	public void Remove()
	{
		Destroy(trail);
		Destroy(gameObject);
	}
}
