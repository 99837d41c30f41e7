/*
 * The base for spawner delegates. It holds a road, a distance along it and a lane, and computes
 * the spawn position and rotation from the road, or from its own transform when no road is set.
 * Spawn, UpdatePosition and RemoveObject do nothing here.
 */
using System;
using UnityEngine;

public class ObjectSpawnerDelegate : MonoBehaviour
{

	public Road road;
	public float length;
	public bool inverse;
	public bool isShownInEditor;
    public float height;

	public int line = 1;
	public SchemeObject instance;

	/// <summary>
	/// Subscriptions are forwarded to the road's onEnter, and are dropped when no road is set.
	/// </summary>
	public event Action<Road, Movement> onRoadEnter
	{
		add
		{
			if (road) road.onEnter += value;
		}
		remove
		{
			if (road) road.onEnter -= value;
		}
	}

	public virtual void Spawn()
	{

	}

	public Vector3 GetPosition()
	{
		return road ? road.GetPointByDistance(length, line) : position;
	}

	public Quaternion GetRotation()
	{
		return road ? road.GetRotationByDistance(length) : rotation;
	}

	public virtual void UpdatePosition()
	{

	}

    public virtual void RemoveObject()
    {

    }

}
