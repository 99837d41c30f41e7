/*
 * Launches a ramp jump along curve once per enable. The collider is turned off on first entry and
 * back on when the component is re-enabled.
 */
using UnityEngine;

public class RampJumper : TriggerListener
{
    public RampCurvedMovement curve;

    void OnEnable()
    {
        this.collider.enabled = true;
    }

    public override void OnEnter(Trigger sender, GameObject context)
    {
        if (collider.enabled)
        {
            collider.enabled = false;
            RampJumpHelper.Find().Jump(curve);
        }
    }
}
