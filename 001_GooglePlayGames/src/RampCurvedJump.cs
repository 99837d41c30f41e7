/*
 * Moves the hero along RampCurvedMovement's curves for maxTime seconds, then reports the jump
 * finished.
 */
using UnityEngine;

public class RampCurvedJump : Movement
{
    public Transform root;
    public Transform viewPos;
    public RampCurvedMovement curveMove;

    public float time;
    public float maxTime = 3f;

    public override void Init()
    {
        this.time = 0f;
    }

    public override bool Move(float deltaTime)
    {
        if (!canMove)
            return true; 
        this.time += deltaTime;
        if ((this.time < this.maxTime)&&(this.curveMove))
        {
            Vector3 point = this.curveMove.GetPos(this.time);
            Vector3 relPos = point - this.viewPos.position;
            // The horizontal part of the gap moves the root and the vertical part moves the view,
            // so the height stays on the view.
            Vector3 projOnRootFR = Vector3.Project(relPos, this.root.forward) + Vector3.Project(relPos, root.right);
            Vector3 projOnUp = Vector3.Project(relPos, this.viewPos.up);
            this.root.position += projOnRootFR;
            this.viewPos.position += projOnUp;
            return true;
        }

        var onUpV = Vector3.Project(this.viewPos.localPosition, Vector3.up);
        // Zeroes the view's local x and z while keeping its height, and resets time for the next
        // jump.
        this.viewPos.localPosition = Vector3.zero + onUpV;
        this.time = 0f;
        return false;
    }
}
