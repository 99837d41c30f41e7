/*
 * On trigger enter, sets the hero's movement line to newLine, whatever triggered it.
 */
using UnityEngine;

public class LineSetter : TriggerListener
{
    public int newLine = 1;

    public override void OnEnter(Trigger hittingTrigger, GameObject objectHit)
    {
        Hero.Find().movement.line = newLine;
    }
}
