/*
 * Drops the hero view toward the road while the run movement keeps carrying it along, and reports
 * the fall done once the leg collider is grounded.
 */
using UnityEngine;

/// <summary>
/// Hero movement due to falling.
/// </summary>
public class FallMovement : Movement
{
    public Transform view;
    public LegCollider groundPlatform;
    public Movement curveRun;
    public float gravity = 2f;
    public float verticalSpeed;
    public bool ignoreStatic;

    public override void Init()
    {
        // The current view height seeds the value that gravity lowers linearly: from 2 with
        // gravity 2, it reaches 0 after 1 second.
        this.verticalSpeed = this.view.localPosition.y;
    }

    public override bool Move(float deltaTime)
    {
        if (!canMove && !ignoreStatic)
        {
            return true;
        }

        this.curveRun.Move(deltaTime);

        this.verticalSpeed -= this.gravity * deltaTime;

        Vector3 localPosition = this.view.localPosition;
        localPosition.y = Mathf.Clamp(this.verticalSpeed, 0f, float.PositiveInfinity);
        this.view.localPosition = localPosition;

        return !this.groundPlatform.isGrounded;
    }
}
