/*
 * On trigger enter, marks the part at index as completed in the scene's DailyTaskTimedController
 * and refreshes it.
 */
using UnityEngine;

public class DailyTaskItem : TriggerListener
{
    public int index;

    public override void OnEnter(Trigger hittingTrigger, GameObject objectHit)
    {
        base.OnEnter(hittingTrigger, objectHit);
        DailyTaskTimedController controller = Finder.Find<DailyTaskTimedController>();
        if(controller)
        {
            // index must be a valid position in completedParts.
            controller.completedParts[index] = true;
            controller.Refresh();
        }
    }
}
