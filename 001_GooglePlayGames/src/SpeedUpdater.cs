/*
 * On trigger enter, shifts the speed curve's time by timeShift, which defaults to -30.
 */
using UnityEngine;

public class SpeedUpdater : TriggerListener
{
    public float timeShift = -30;

    public override void OnEnter(Trigger sender, GameObject context)
    {
        SpeedCurve.Find().ShiftTime(timeShift);
    }
}
