/*
 * On trigger enter, asks the scene's CheckPointInfo to capture checkpoint info, if one is found.
 */
using UnityEngine;

public class CheckpointSetter : TriggerListener
{
    public override void OnEnter(Trigger hittingTrigger, GameObject objectHit)
    {
        base.OnEnter(hittingTrigger, objectHit);
        CheckPointInfo checkpoints = Finder.Find<CheckPointInfo>();
        if(checkpoints)
        {
            checkpoints.CaptureInfo(); 
        }
    }
}
