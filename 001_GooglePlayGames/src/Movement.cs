using UnityEngine;


/// <summary>
/// Movement controller base class.
/// </summary>
public class Movement : MonoBehaviour
{
    public static bool canMove = true;

    /// <summary>
    /// Movement state;
    /// </summary>
    public MovementState movementState;

    /// <summary>
    /// True if the movement source is hero.
    /// </summary>
    public bool isHeroMovement;

    /// <summary>
    /// Sign of move direction.
    /// </summary>
    public static int moveSign;
    /// <summary>
    /// Rate of camera effect on move.
    /// </summary>
    public static float rate;
    /// <summary>
    /// Gets or sets the block.
    /// </summary>
    /// <value>The block.</value>
    public Block block
    {
        get { return this.movementState.block; }
        set {
            // Entering a new block resets the line mask to all three lines.
            LineMaskedMovementHelper.mask = 7;
            this.movementState.block = value; 
        }
    }


    /// <summary>
    /// Gets or sets the road position of movement target.
    /// </summary>
    /// <value>Distance.</value>
    public float distance
    {
        get { return this.movementState.distance; }
        set { this.movementState.distance = value; }
    }

    /// <summary>
    /// Gets absolute distance to the target.
    /// </summary>
    public float absoluteDistance
    {
        get
        {
            var distance = this.distance;
            // With negative direction distance is measured from the road end, so the absolute
            // value is length minus distance; for example length 50 and distance 10 give 40.
            if (this.direction < 0)
            {
                distance = this.road.GetLength() - distance;
            }

            return distance;
        }

        set
        {
            float relative = value;
            if (this.direction < 0)
            {
                relative = this.road.GetLength() - relative;
            }

            this.distance = relative;
        }
    }

    /// <summary>
    /// Gets or sets the road target moves along.
    /// </summary>
    /// <value>The road.</value>
    public Road road
    {
        get
        {
            return this.movementState.road;
        }

        set
        {
            // When switching from one road to the next, the old road's length is subtracted so
            // overshoot carries onto the new road; for example distance 52 on a road of length 50
            // becomes 2.
            if (value != null && this.road)
            {
                this.road.Leave(this);
                this.distance -= this.road.GetLength();
            }

            this.movementState.road = value;

            if (this.road)
            {
                this.road.Enter(this);
            }
        }
    }

    /// <summary>
    /// Gets or sets the direction.
    /// </summary>
    /// <value>The direction.</value>
    public float direction
    {
        get { return this.movementState.direction; }
        set { this.movementState.direction = value; }
    }

    /// <summary>
    /// Gets or sets the speed.
    /// </summary>
    /// <value>The speed.</value>
    public float speed
    {
        get { return this.movementState.speed; }
        set { this.movementState.speed = value; }
    }

    /// <summary>
    /// Gets or sets the line.
    /// </summary>
    /// <value>The line.</value>
    public int line
    {
        get { return this.movementState.line; }
        set
        {
            int globallLine = (int)this.road.LocalOffsetToGlobal(value, this.direction);

            // A line whose global index is masked out is rejected silently and the old line is
            // kept.
            if (!LineMaskedMovementHelper.IsLineValid(globallLine))
                return;
            this.movementState.line = value;
        }
    }
    public int absoluteLine
    {
        get
        {
            return (int)this.road.LocalOffsetToGlobal(line, this.direction);
        }
    }
    /// <summary>
    /// Gets or sets the position progress on the road.
    /// </summary>
    /// <value>The progress.</value>
    public float progress
    {
        get { return this.distance / this.road.GetLength(); }
        set { this.distance = value * this.road.GetLength(); }
    }

    /// <summary>
    /// Gets the position.
    /// </summary>
    /// <value>The position.</value>
    virtual public Vector3 roadPosition
    {
        get { return this.road.GetPointByRelativeDistance(this.distance, this.line, this.direction); }
    }

    /// <summary>
    /// Gets the rotation.
    /// </summary>
    /// <value>The rotation.</value>
    virtual public Quaternion roadRotation
    {
        get { return this.road.GetRotationByRelativeDistance(this.distance, this.direction); }
    }

    virtual public void ForceLine(int val)
    {
        line = val;
    }
    /// <summary>
    /// Initialize motion controller.
    /// </summary>
    /// <param name="forced">If set to <c>true</c> forced.</param>
    virtual public void Init(bool forced)
    {
    }

    /// <summary>
    /// Initialize motion controller.
    /// </summary>
    virtual public void Init()
    {
    }

    /// <summary>
    /// Performs movement.
    /// </summary>
    /// <returns><c>true</c>, if movement should be performed in next frame, <c>false</c> otherwise.</returns>
    /// <param name="deltaTime">Delta time.</param>
    virtual public bool Move(float deltaTime)
    {
        return true;
    }

    void Update()
    {
        // if hero object movement
        // tryes to change road
        if (this.road && this.block)
        {
            // The road end is reached when progress passes 1 moving forward or drops below 0
            // moving backward; enableChange can suppress the hand-off.
            if ((this.progress > 1f && this.speed > 0) || (this.progress < 0 && this.speed < 0))
            {
                if (this.movementState.enableChange) {
                    this.road.ReachEnd(this);
                }
            }
        }
    }
}
