/*
 * Moves a transform along the road's curve each frame. Each frame it advances distance by speed
 * and eases the lateral offset toward the target line, at a rate tied to road scale. It publishes
 * the static moveSign and Movement.rate from the remaining lateral gap. For the hero, a hit pushes
 * the target line back by one step.
 */
using UnityEngine;

/// <summary>
/// Main game movement. Represents movement via bezier curve
/// among center of road.
/// </summary>
public class CurveRun : Movement {
    const float SMOOTH = 20f;

    public Transform root;
    public Transform view;
    public bool forceMove;
    public float currentOffset = 0;

    /// <summary>
    /// Seconds to cross one line width: with road.scale 1 and the default 3, the offset moves 1/3
    /// per second.
    /// </summary>
    public float lineSwitchTime = 3f;

    private void Awake()
    {
        if (isHeroMovement)
        {
            Hero.Find().onHit += OnHeroHit;
        }

    }

    private void OnHeroHit(Hero hero)
    {
        if ( movementState.line - movementState.currentOffset < 0)
        {
            movementState.currentOffset = movementState.line = movementState.line + 1 ;
            MechanimController.hitSide = -1;
        }

        if (movementState.line - movementState.currentOffset > 0)
        {
            movementState.currentOffset = movementState.line = movementState.line - 1;
            MechanimController.hitSide = 1;
        }
    }

    /// <summary>
    /// Performs movement along road.
    /// </summary>
    /// <param name="deltaTime">Delta time.</param>
    public override bool Move(float deltaTime)
    {
        if (canMove || forceMove)
        {
            if (this.road)
            {
                distance += deltaTime * speed;
                
                float swithScale = road.scale / lineSwitchTime;
              
                float change = swithScale * deltaTime;
                

                if (movementState.currentOffset < line)
                {
                    movementState.currentOffset = Mathf.Min(movementState.currentOffset + change, line);
                }

                if (movementState.currentOffset > line)
                {
                    movementState.currentOffset = Mathf.Max(movementState.currentOffset - change, line);
                }

                root.position = this.road.GetPointByRelativeDistance(distance , movementState.currentOffset, direction);
                root.rotation = Quaternion.Lerp(root.rotation, road.GetRotationByRelativeDistance(distance, direction), SMOOTH * Time.deltaTime);

                var rate = (line - movementState.currentOffset)/road.scale;

                moveSign = rate!=0?(int)Mathf.Sign(rate):0;
                 
                Movement.rate = Mathf.Abs(rate);
      
            }
        }

        return true;
    }

    public override void ForceLine(int val)
    {
        line = val;
        movementState.currentOffset = val;
    }
}
