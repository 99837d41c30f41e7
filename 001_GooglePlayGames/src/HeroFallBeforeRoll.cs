/*
 * Passes on to rollState whenever it finishes; entering while the leg collider is already grounded
 * finishes at once.
 */
using UnityEngine;

public class HeroFallBeforeRoll : HeroState
{
    public HeroState rollState;

  
    public override void InitState()
    {
        if (Finder.Find <LegCollider>().isGrounded)
        {
            Finish();
            return;
        }

        base.InitState();
    }

    public override void Finish()
    {
        base.Finish();
        controller.SetState(rollState);
    }

}
