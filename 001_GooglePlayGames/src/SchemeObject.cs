using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pooled road object. Its road, line, distance and direction all come from the spawner that placed
/// it.
/// </summary>
public class SchemeObject : MonoBehaviour
{
	public ObjectSpawnerDelegate spawner;
	public SchemeObject schemeObject;

	public List<LineCollider> lineColliders = new List<LineCollider>();

	/// <summary>
	/// Gets the road we are spwaning this object on. This helps to avoid spawner being modified or removed.
	/// </summary>
	/// <value>The road.</value>
	public Road road
	{
		get
		{
			return spawner.road;
		}
	}

	/// <summary>
	/// Gets the line.
	/// </summary>
	/// <value>The line.</value>
	public int line
	{
		get
		{
			return spawner.line;
		}
	}

	/// <summary>
	/// Gets the distance.
	/// </summary>
	/// <value>The distance.</value>
	public float distance
	{
		get
		{
			return spawner.length;
		}
	}

	/// <summary>
	/// Gets the direction.
	/// </summary>
	/// <value>The direction.</value>
	public float direction
	{
		get
		{
			return spawner.inverse ? -1 : 1;
		}
	}

	/// <summary>
	/// Instantiate the specified position, rotation and newSpawner.
	/// </summary>
	/// <param name="position">Position.</param>
	/// <param name="rotation">Rotation.</param>
	/// <param name="newSpawner">New spawner.</param>
	public SchemeObject Instantiate(Vector3 position, Quaternion rotation, ObjectSpawnerDelegate newSpawner = null)
	{

		// The object is taken from the pool and kept inactive while its spawner is assigned.
		// OnEnable therefore already sees the new spawner.
		GameObject obj = SceneResources.Pop(gameObject, position, rotation);
		obj.SetActive(false);

		// The clone is also stored in this object's schemeObject field.
		schemeObject = obj.GetComponent<SchemeObject>();		

		schemeObject.Setup(newSpawner);

		obj.SetActive(true);

		return schemeObject;
	}

	/// <summary>
	/// Useful for object pooling (SceneResources). Do not use it! Use Instantiate instead. Only Instantiate should call it.
	/// </summary>
	/// <param name="newSpawner">New spawner.</param>
	public void Setup(ObjectSpawnerDelegate newSpawner)
	{
		spawner = newSpawner;
		SendMessage("OnInstantiate", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Remove the prefab object from road.
	/// </summary>
	public void Remove()
	{
		// Returned to the pool inactive rather than destroyed.
		gameObject.SetActive(false);		
		SceneResources.Push(gameObject);
		schemeObject = null;
	}

	private void FixedUpdate()
	{
		// An object whose spawner is gone goes back to the pool on the next physics step.
		if (!spawner)
		{
			Remove();
		}
	}

	/// <summary>
	/// Removes the now (not like Remove).
	/// </summary>
	public void RemoveNow()
	{
		// The spawner decides what gets removed.
		spawner.RemoveObject();
	}
	
	/// <summary>
	/// Only active children are collected.
	/// </summary>
	[ContextMenu("GetLineColliders")]
	void GetLineColliders()
	{
		lineColliders.Clear();
		lineColliders.AddRange(GetComponentsInChildren<LineCollider>());
	}
}
