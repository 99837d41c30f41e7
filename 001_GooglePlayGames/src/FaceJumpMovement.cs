using UnityEngine;

/// <summary>
/// Movement from one road to other by jump through space.
/// </summary>
public class FaceJumpMovement : Movement
{
    public const int HERO_FACE_DEATH = 2;
    public Transform target;
    public float currentOffset;

    /// <summary>
    /// Max jump height.
    /// </summary>
    public float height = 10f;

    /// <summary>
    /// Jump distance - distance between road start and end.
    /// </summary>
    public float jumpDistance = 30f;

    /// <summary>
    /// Jump time.
    /// </summary>
    public float jumpTime = 3f;

    /// <summary>
    /// Time to change line.
    /// </summary>
    public float lineSwitchTime = 0.5f;

    float timer;
    QuadBez trajectory;

    Quaternion fromRotation;
    Quaternion toRotation;

    Road toRoad;
    float toDirection = 1f;

    void Awake()
    {
        this.enabled = false;
        RoadStitcher.onFaceJumpEnable += this.Setup;
        RoadStitcher.onFaceJumpDisable += this.HandleFaceJumpDisable;
        Hero.Find().onReset += (a) => { this.enabled = false; };
        Hero.Find().onDie += (Hero h, int type) => { if (this.enabled) { if (type == HERO_FACE_DEATH) this.enabled = false; } };
    }

    void HandleFaceJumpDisable()
    {
        this.enabled = false;
    }

    void OnDestroy()
    {
        RoadStitcher.onFaceJumpEnable -= this.Setup;
        RoadStitcher.onFaceJumpDisable -= this.HandleFaceJumpDisable;
    }

    /// <summary>
    /// Setup face jump.
    /// </summary>
    /// <param name="fromRoad">Road to face from.</param>
    /// <param name="toRoad">Road to face to and move along.</param>
    public void Setup(Road fromRoad, float fromDirection, Road toRoad, float toDirection)
    {
        // Only a stitch starting from this movement's current road is accepted.
        if (fromRoad != this.road)
        {
            return;
        }

        this.toRoad = toRoad;
        this.toDirection = toDirection;
        this.enabled = true;
    }


    /// <summary>
    /// Init motion controller.
    /// </summary>
    public override void Init()
    {
        this.movementState.currentOffset = this.line;

        // Landing distance on the target road is what remains of jumpDistance after the rest of
        // this road; with jumpDistance 30, length 50 and distance 45 it is 25.
        var faceDistance = this.jumpDistance - (this.road.GetLength() - this.distance);

        this.fromRotation = this.road.GetRotationByRelativeDistance(movementState.distance, movementState.direction);
        this.toRotation = this.toRoad.GetRotationByRelativeDistance(faceDistance, this.toDirection);

        Vector3 from = this.road.GetPointByRelativeDistance(this.movementState.distance, 0f, this.movementState.direction);
        Vector3 to = this.toRoad.GetPointByRelativeDistance(faceDistance, 0f, this.toDirection);
        // The arc apex sits height above the midpoint, along the average of the two road up
        // vectors.
        var normal = Vector3.Lerp(this.fromRotation * Vector3.up, this.toRotation * Vector3.up, 0.5f);
        var middle = Vector3.Lerp(from, to, 0.5f) + (normal * this.height);
        this.trajectory = new QuadBez(from, middle, to);

        this.timer = 0f;
    }

    /// <summary>
    /// Move along trajectory.
    /// </summary>
    /// <param name="deltaTime">Delta time.</param>
    /// <returns><c>true</c>, if to move was performed in next frame, <c>false</c> otherwise.</returns>
    public override bool Move(float deltaTime)
    {
        if (!canMove)
            return true;

        float change = this.road.scale / lineSwitchTime;
        float currentChange = change * deltaTime;
        if (movementState.currentOffset < line)
        {
            movementState.currentOffset = Mathf.Min(movementState.currentOffset + currentChange, line);
        }
        if (movementState.currentOffset > line)
        {
            movementState.currentOffset = Mathf.Max(movementState.currentOffset - currentChange, line);

        }
        // Distance advances at a constant jumpDistance divided by jumpTime, 10 per second by
        // default.
        this.speed = this.jumpDistance / this.jumpTime;
        this.distance += this.speed * deltaTime;

        var progress = this.timer / this.jumpTime;
        this.target.position = this.trajectory.Interp(progress) + this.target.right * movementState.currentOffset * this.road.scale;
        this.target.rotation = Quaternion.Slerp(this.fromRotation, this.toRotation, progress);
        this.timer += deltaTime;

        // The component disables itself when the jump time runs out, and Move then reports
        // completion.
        this.enabled = this.timer <= this.jumpTime;
        return this.enabled;
    }
}
