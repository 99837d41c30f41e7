using UnityEngine;

/// <summary>
/// Idle movement manager. No real movement, but position changes according to road information.
/// </summary>
public class IdleMovement : Movement
{
    public Transform target;

    public override bool Move(float deltaTime)
    {
        target.position = road.GetPointByRelativeDistance(movementState.distance, movementState.line, movementState.direction);
        target.rotation = this.roadRotation;

        return true;
    }
}
