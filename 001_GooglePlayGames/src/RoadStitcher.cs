/*
 * Links an end of one road to another road's stitcher, so a movement reaching that end is moved
 * across. Create adds a stitcher to the road's GameObject, and Setup subscribes to that road's
 * events. When a movement on this road reaches its end, Leave checks that it is heading toward
 * this stitch's end and hands it to toStitch. toStitch's Enter then sets the movement's road,
 * block and direction, and for negative speed recomputes its progress. Border stitches also raise
 * static face-jump events when the hero enters or leaves the road, so toStitch must be set before
 * the road raises any events.
 */
using UnityEngine;
using System;

public class RoadStitcher : MonoBehaviour 
{
    public enum StitchType
    {
        Normal,
        Border
    }

    public StitchType stitchType = StitchType.Normal;

    public string id = string.Empty;
    public Block block;
    public Road road;
    public float progress;
    public float direction = 1f;
    public RoadStitcher toStitch; //stitch to which it will be teleported
    public Movement movement;

    /// <summary>
    /// Static events shared by all stitchers. Default empty handlers let them be raised without
    /// null checks.
    /// </summary>
    public static event Action<Road, float, Road, float> onFaceJumpEnable = (Road fromRoad, float fromDirection, Road toRoad, float toDirection) => { };
    public static event Action onFaceJumpDisable = () => { };

    public static RoadStitcher Create(Road fromRoad, Block fromBlock, float fromProgress, StitchType newStitchType)
    {
        RoadStitcher result = fromRoad.gameObject.AddComponent<RoadStitcher>();
        result.Setup(fromRoad, fromBlock, fromProgress, newStitchType);
        return result;
    }

    private void Setup(Road fromRoad, Block fromBlock, float fromProgress, StitchType newStitchType)
    {
        block = fromBlock;
        road = fromRoad;
        progress = fromProgress;
        // A progress above 0 gives direction 1 and anything else gives -1, so the sign marks which
        // end the stitch sits on.
        direction = fromProgress > 0 ? 1 : -1;

        if (newStitchType == StitchType.Border)
        {
            // Border stitches ahead of the hero announce the crossing to the next road so a face
            // jump can be turned on while on this road.
            road.onEnter += (Road enteredRoad, Movement enteringMovement) =>
            {
                // Fires only for the hero moving in this stitch's direction. It passes the target
                // road with its direction negated, which is the direction Enter will give the
                // movement there.
                if (enteringMovement.isHeroMovement && direction == enteringMovement.direction)
                {
                    onFaceJumpEnable(road, direction, toStitch.road, -toStitch.direction);
                }
            };
            road.onLeave += (Road leftRoad, Movement leavingMovement) =>
            {
                if (leavingMovement.isHeroMovement)
                {
                    // Turns off on any hero leave, whatever the direction.
                    onFaceJumpDisable();
                }
            };
        }

        // Each stitcher on a road gets every end-reached event. The road check and Leave's
        // direction check pick the stitch at the end the movement actually reached.
        road.onEndReached += (Road enteredRoad, Movement enteringMovement) =>
        {
            if (road == enteringMovement.road)
            {
                Leave(enteringMovement);
            }
        };
        stitchType = newStitchType;
    }

    private void Leave(Movement movement)
    {
        // With positive speed, the movement's direction must match this stitch's. With negative
        // speed it must be the opposite, because moving backward along direction d heads toward
        // the end marked -d. Otherwise nothing happens.
        if (direction == movement.direction && movement.speed > 0)
        {
            toStitch.Enter(movement);
        }
        else if (movement.speed < 0 && direction == -movement.direction)
        {
            toStitch.Enter(movement);
        }
    }

    private void Enter(Movement movement)
    {
        movement.road = road;
        // The movement's direction is set to point away from the target stitch's end, into the new
        // road.
        movement.direction = -direction;
        // With negative speed the direction is flipped back, and progress is recomputed from the
        // incoming value. For example, with a stitch at 0.95, an incoming -0.3 gives 0.7 and an
        // incoming 1.2 gives -0.2, which clamps to 0.01.
        if (movement.speed < 0)
        {
            float newProgress = progress;
            movement.direction *= -1;
            
            if (movement.progress < 0.1f)
            {
                if (progress > 0.9f)
                {
                    // Values below -0.5 are raised by 1 first. For example, -0.7 becomes 0.3, the
                    // result is 1.3, and the clamp cuts it to 0.99.
                    if (movement.progress < -0.5f)
                    {
                        movement.progress++;
                    }
                    newProgress = 1 + movement.progress;
                }
                else if (progress < 0.1f)
                {
                    newProgress = movement.progress * -1;
                }
            }

            if (movement.progress > 0.9f)
            {
                if (progress > 0.9f)
                {
                    newProgress = 1- movement.progress;
                }
                else if (progress < 0.1f)
                {
                    newProgress = movement.progress - 1;
                }
            }

            // Any case not matched above keeps the stitch's own progress. The clamp to 0.01 to
            // 0.99 keeps the result off both ends.
            movement.progress = Mathf.Clamp(newProgress, .01f, .99f);
        }
        movement.block = block;
    }

    public override string ToString()
    {
        return string.Format("[RoadStitcher] road: {0}; direction {1}; progress {2} ", road.name, direction, progress);
    }
}
