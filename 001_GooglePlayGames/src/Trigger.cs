/*
 * Turns Unity trigger callbacks, line-collider hits and direct calls into onEnter and onExit
 * events that carry this trigger and the other object. Only OnTriggerExit raises onExit.
 */
using UnityEngine;
using System;

public class Trigger : MonoBehaviour
{
    
    /// <summary>
    /// Starts with empty handlers, so raising the event never hits a null delegate even with no
    /// subscribers.
    /// </summary>
    public event Action<Trigger, GameObject> onEnter = (hittingTrigger, objectHit) => { };
    public event Action<Trigger, GameObject> onExit = (hittingTrigger, objectHit) => { };

    void OnTriggerEnter(Collider other)
    {
        onEnter(this, other.gameObject);
    }

    void OnTriggerExit(Collider other)
    {
        onExit(this, other.gameObject);
    }

    void OnLineTrigger(LineCollider other)
    {
        onEnter(this, other.gameObject);
    }

    internal void OnDefaultTrigger(GameObject other)
    {
        onEnter(this, other);
    }
}
