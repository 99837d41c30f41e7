/*
 * Handles collision between the hero's line box and the obstacles of the scheme on the current
 * block. ProcessPlayer runs on each physics step. It clears the grounded flag, drops obstacles
 * whose collider is gone, and lets the hero stand on runnable obstacles. Otherwise it reports a
 * hit to both colliders for the first obstacle newly entered since the last step. It then saves a
 * copy of the hero's data as lastPlayerFrame. The continuous test sweeps the distance covered
 * since that saved frame, so an obstacle lying between two sampled positions still counts.
 * Subscribe hooks block changes, and each change swaps in the new block's obstacle list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class LinePhysicSolver
{
    public BlockScheme scheme;
    private List<LineObjectData> obstacles = new List<LineObjectData>();
    public System.Action onHit = delegate { };
    private LineObjectData lastPlayerFrame;
    const float OBSTCLE_HEIGHT_PENALTI = 0.3f;

    public bool IntersectionDescreet(LineObjectData player, LineObjectData obstacle)
    {
        bool result = player.line == obstacle.line;
        // The discrete test uses only the obstacle's half length, which treats the player as a
        // point along the road.
        result &= Mathf.Abs(player.distance - obstacle.distance) < obstacle.length / 2;
        result &= !(player.higher < obstacle.lower || player.lower > obstacle.higher);
        return result;
    }

    public bool IntersectionContinous(LineObjectData player, LineObjectData obstacle, out float deltaDistance)
    {

        Single playerStart = 0;
        Single playerEnd = 0;
        // After a road change, the old distance belongs to another road, so the sweep collapses to
        // the current point.
        if (lastPlayerFrame.road == player.road)
        {
            playerStart = Mathf.Min(lastPlayerFrame.distance, player.distance);
            playerEnd = Mathf.Max(lastPlayerFrame.distance, player.distance);
        }
        else
        {
            playerStart = player.distance;
            playerEnd = player.distance;
        }

        bool result = player.line == obstacle.line && player.road == obstacle.road;
        result &= !(playerEnd < obstacle.start || playerStart > obstacle.end); // / Horizontal
        // The spans overlap unless one lies wholly above the other, so touching edges count as an
        // overlap.
        result &= !(player.higher < obstacle.lower || player.lower > obstacle.higher); // / Vertical

        deltaDistance = -1;
        
        if (result)
        {
            // Example: last distance 5, current 9 and an obstacle from 7 to 11 mean the hero came
            // from before its start, so deltaDistance is 9-7=2. If the last frame was inside the
            // span, deltaDistance stays -1.
            if (lastPlayerFrame.distance < obstacle.start)
            {
                
                deltaDistance = Mathf.Abs(player.distance - obstacle.start);
            }
            if (lastPlayerFrame.distance > obstacle.end)
            {
                deltaDistance = Mathf.Abs(player.distance - obstacle.end);
            }

        }

        return result;
    }

    public bool IntersectionContinous(LineObjectData player, LineObjectData obstacle)
    {
        float deltaDistance = 0;
        return IntersectionContinous(player, obstacle, out deltaDistance);
    }

    private bool SolveRunnuble(LineObjectData player, LineObjectData obstacle)
    {
        if (obstacle.runnable)
        {
            // The hero lands on top if the previous step was already at or above the top, or if
            // the top is at most 0.3 above his feet. So a small step up is climbed rather than
            // hit.
            if (lastPlayerFrame.verticalShift >= obstacle.higher || (obstacle.higher - player.lower <= OBSTCLE_HEIGHT_PENALTI))
            {
              
                LegCollider.height = obstacle.higher;
                LegCollider.isGroundedPhys = true;
                player.verticalShift = obstacle.higher;
                return true;
            }
        }
        return false;
    }

    public void ProcessPlayer(LineObjectData player)
    {
        LegCollider.isGroundedPhys = false;
        
        obstacles.RemoveAll(e => e == null || e.collider ==null);
        
        for (int i = 0; i < obstacles.Count; i++)
        {


            if(obstacles[i].road == player.road && obstacles[i].collider.gameObject.active)
            {
                if (IntersectionContinous(player, obstacles[i]) && SolveRunnuble(player, obstacles[i]))
                {
                    continue;
                }
                // Only a new overlap counts as a hit, and an overlap that already existed last
                // step is ignored. At most one hit is sent per step.
                if (IntersectionContinous(player, obstacles[i]) && !IntersectionContinous(lastPlayerFrame, obstacles[i]))
                {
                    obstacles[i].collider.Hit(player.collider);
                    player.collider.Hit(obstacles[i].collider);
                    break;
                }
            }
          
        }

        lastPlayerFrame = player.Copy();
    }


    public void Subscribe()
    {
        Hero.Find().movementState.onBlockChange += this.HandleOnBlockChange;
    }

    void HandleOnBlockChange(MovementState sender, Block oldBlock, Block newBlock)
    {
        if (newBlock)
        {
            var schemeManager = newBlock.GetComponentInChildren<SchemeManager>();
            if (schemeManager)
            {
                scheme = schemeManager.currentScheme;
                if (scheme)
                {
                    obstacles = scheme.GetObstacles();
                }
            }
        }
    }


}
