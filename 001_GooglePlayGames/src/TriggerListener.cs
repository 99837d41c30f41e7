/*
 * Base for trigger reactions. Awake subscribes the virtual OnEnter and OnExit to the assigned
 * trigger, and subclasses override them.
 */
using UnityEngine;

public class TriggerListener : MonoBehaviour
{
    public Trigger trigger;

    void Awake()
    {
        // With no trigger assigned, the listener never fires.
        if(trigger)
        {
            trigger.onEnter += OnEnter;
            trigger.onExit += OnExit;
        }
    }

    public virtual void OnEnter(Trigger hittingTrigger, GameObject objectHit)
    {

    }

    public virtual void OnExit(Trigger hittingTrigger, GameObject objectHit)
    {

    }

}
