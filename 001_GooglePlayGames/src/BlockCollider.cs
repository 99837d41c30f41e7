/*
 * Fires OnDefaultTrigger on this object when the hero's line collider sweeps into the obstacle
 * while the hero stands on the given block. Start subscribes to the hero's block changes, and
 * those changes set or clear the entered flag. FixedUpdate then runs the shared LinePhysics
 * solver's continuous test on every physics step. The activated flag re-arms only after a step
 * with no intersection, so each overlap sends one message. With correctDistance set, the solver's
 * reported distance is added to the hero's distance.
 */
using UnityEngine;

public class BlockCollider : MonoBehaviour
{
    public Block block;
    public LineCollider obstacle;

    private bool entered = false;
    private bool activated = false;
    private Vector3 initialCenter;

    public bool correctDistance = false;

    void Start()
    {
        if (Hero.Find())
        {
            Hero.Find().movementState.onBlockChange += HandleHeroOnBlockChange;
        }
    }

    void HandleHeroOnBlockChange(MovementState arg1, Block arg2, Block arg3)
    {
        // arg2 is the old block and arg3 the new one. Entering resets activated, so the first
        // overlap after re-entry fires again.
        if (arg3 == block)
            Enter();

        if (arg2 == block && arg3 != block)
            Leave();
    }


    private void Enter()
    {
        entered = true;
        activated = false;
    }

    private void Leave()
    {
        entered = false;
    }


    private void FixedUpdate()
    {
        if (entered)
        {
            float deltaDistance = 0;
            if (LinePhysics.solver.IntersectionContinous(Hero.Find().lineCollider.lineObjectData, obstacle.lineObjectData, out deltaDistance))
            {
                if (!activated)
                {
                    activated = true;
                    SendMessage("OnDefaultTrigger", Hero.Find().gameObject, SendMessageOptions.DontRequireReceiver);
                    if (correctDistance)
                    {
                        // deltaDistance is the gap between the hero's current distance and the
                        // obstacle edge he came from. It stays -1 if the previous frame was
                        // already inside the obstacle's span.
                        Hero.Find().movementState.distance += deltaDistance;
                    }
                }
            }
            else
            {
                activated = false;
            }
        }

    }

    void OnDrawGizmosSelected()
    {
        transform.position = obstacle.lineObjectData.road.GetPointByRelativeDistance(obstacle.lineObjectData.distance, obstacle.lineObjectData.line, 1);
        transform.rotation = obstacle.lineObjectData.road.GetRotationByRelativeDistance(obstacle.lineObjectData.distance, 1);

    }
}
