/*
 * Spawns its effect at this transform when a trigger enters, then passes the event to the base
 * TriggerListener.
 */
using UnityEngine;

public class ParticlesOnTrigger : TriggerListener
{

    public Effect effect;
    public override void OnEnter(Trigger hittingTrigger, GameObject objectHit)
    {
        effect.Instantialte(transform.position,transform.rotation);
        base.OnEnter(hittingTrigger, objectHit);
    }
}
