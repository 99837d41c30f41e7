/*
 * Forces the MechanimController into the state named by state for time whenever the linked trigger
 * fires its enter event.
 */
using UnityEngine;

public class AnimationForce : TriggerListener
{
    public string state = "IDLE";
    public float time = 2f;

    public override void OnEnter(Trigger sender, GameObject context)
    {
        var mechanim = Finder.Find<MechanimController>();
        mechanim.ForceState(state, time);
    }
}
