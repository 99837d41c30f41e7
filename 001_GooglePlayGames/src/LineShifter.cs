/*
 * On trigger enter, shifts the hero's line by shift in its movement direction and raises ON_SHIFT.
 */
using UnityEngine;

public class LineShifter : TriggerListener
{
    public const string ON_SHIFT = "ON_SHIFT";

    public int shift = 1;

    void OnEnable()
    {
    }

    public override void OnEnter(Trigger hittingTrigger, GameObject objectHit)
    {
        var controller = Hero.Find().movement;
        // The product is cast to int. With shift 1 and direction -1 the line drops by one.
        controller.line += (int)(shift * controller.direction);
        
        EventDispatcher.CallEvent(ON_SHIFT, this);
    }
}
