/*
 * Sends damage through DamageController with the trigger's object, the hit object, deathType and
 * an amount of 1.
 */
using UnityEngine;

public class Obstacle : TriggerListener
{
    public int deathType;
    
    public override void OnEnter(Trigger hittingTrigger, GameObject objectHit)
    {
        DamageController.Find().DealDamage(hittingTrigger.gameObject, objectHit, deathType, 1);
    }
}
