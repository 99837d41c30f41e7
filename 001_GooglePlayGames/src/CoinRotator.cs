/*
 * Broadcasts one fixed rotation step to every subscribed coin on each physics tick, so all coins
 * share a single per-step quaternion.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CoinRotator : MonoBehaviour
{
    /// <summary>
    /// The custom accessors keep handlers in a list, and FixedUpdate calls them in subscription
    /// order.
    /// </summary>
    public event Action<Quaternion> onRotate
    {
        add
        {
            onRotateSubscribers.Add(value);
        }
        remove
        {
            onRotateSubscribers.Remove(value);
        }
    }

    private List<Action<Quaternion>> onRotateSubscribers = new List<Action<Quaternion>>();
    private Quaternion rotator = Quaternion.identity;
    public Vector3 rotationAxis = Vector3.up;
    
    public float speed = 10f;

    void Awake()
    {
        // The step is computed once in Awake. With speed 10 and a fixed step of 0.02, each tick
        // turns 0.2 degrees about rotationAxis, and later changes to speed or axis are ignored.
        rotator = Quaternion.AngleAxis(speed * Time.fixedDeltaTime, rotationAxis);
    }

    void FixedUpdate()
    {
        for (int i = 0; i < onRotateSubscribers.Count; ++i)
        {
            onRotateSubscribers[i](rotator);
        }
    }
}
