/*
 * On trigger enter, starts the sheep jump and then raises ON_SHEEPJUMP with this component as
 * sender.
 */
using UnityEngine;

public class SheepJumper : TriggerListener
{
    public const string ON_SHEEPJUMP = "ON_SHEEPJUMP";

    void OnEnable()
    {
    }

    public override void OnEnter(Trigger sender, GameObject context)
    {
        SheepJump.Find().Jump();
        EventDispatcher.CallEvent(ON_SHEEPJUMP, this);
    }
}
