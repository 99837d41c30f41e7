/*
 * On trigger enter, raises TASK_TRIGER_ENTER with this component as sender before running the base
 * handler.
 */
using UnityEngine;

public class TaskEventTrigger : TriggerListener
{
    public const string ON_ENTER = "TASK_TRIGER_ENTER";

    public string triggerTag;

    public override void OnEnter(Trigger hittingTrigger, GameObject objectHit)
    {
        EventDispatcher.CallEvent(ON_ENTER, this);
        base.OnEnter(hittingTrigger, objectHit);
    }
}
