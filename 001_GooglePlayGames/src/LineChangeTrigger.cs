/*
 * Moves the player hero onto road when it enters the trigger. It flips the hero's direction if the
 * hero's relative distance is far from targetDistance, and rescales the hero's distance to the new
 * road's length. The selection gizmo marks the target point.
 */
using UnityEngine;

public class LineChangeTrigger : TriggerListener
{
    public Road road;
    public float targetDistance;
    public bool inverse;

    /// <summary>
    /// Threshold for flipping direction, in the same units as relativeDistance.
    /// </summary>
    private float DIRECTION_CHANGE_DISTANCE_DIFF = 5f;

    public override void OnEnter(Trigger hittingTrigger, GameObject objectHit)
    {
        if(objectHit.tag == "Player")
        {
            // Ignored if the hero is already on this road or its speed is not positive.
            if(road != Hero.Find().movementState.road && Hero.Find().movementState.speed > 0f)
            {
                // переводим героя на новую дорогу; при большом расхождении дистанций
                // меняем направление движения

                float prevRoadLength = Hero.Find().movementState.road.GetLength();
                float newRoadLength = road.GetLength();
                // Both lengths are read before the swap. Distance is later scaled by newRoadLength
                // / prevRoadLength, so 30 on a 60-long road becomes 45 on a 90-long one.
                Hero.Find().movementState.road = road;
                // 5 - магическое число с потолка
                if (Mathf.Abs(Hero.Find().movementState.relativeDistance - targetDistance) > DIRECTION_CHANGE_DISTANCE_DIFF)
                {
                    // Example: relativeDistance 12 against targetDistance 5 differs by 7, which is
                    // more than 5, so direction goes from 1 to -1.
                    Hero.Find().movementState.direction *= -1;
                }

                // пересчитываем дистанцию пропорционально длине новой дороги
                Hero.Find().movementState.distance *= newRoadLength / prevRoadLength;
            }
        }
    }


    void OnDrawGizmosSelected()
    {
        Vector3 point = road.GetPointInfoByDistance(targetDistance, 1, 1).position;
        Gizmos.DrawSphere(point, 0.2f);
    }
}
