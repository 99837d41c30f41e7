using UnityEngine;

/// <summary>
/// Jump motion via cubic bezier.
/// </summary>
public class CurveJump : Movement
{
    /// <summary>
    /// Collider helped to detect if hero is grounded.
    /// </summary>
    public LegCollider legCollider;

    /// <summary>
    /// Hero view to move in y-axis.
    /// </summary>
    public Transform view;

    /// <summary>
    /// Curved run to move along road.
    /// </summary>
    public CurveRun runMovement;

    /// <summary>
    /// Jump height that combines with enough for magnet bonus.
    /// </summary>
    /// <remarks>
    /// jumpHeight in normal case + bonusJumpHeight = jumpHeight with magnet
    /// </remarks>
    public float bonusJumpHeight;

    /// <summary>
    /// Timer to restrict jump time.
    /// </summary>
    float timer;

    /// <summary>
    /// Is true if hero is grounded while on init or is forced.
    /// </summary>
    bool isInCorrectState;

    /// <summary>
    /// Jump height.
    /// </summary>
    public float jumpHeight = 2f;

    /// <summary>
    /// Time to rise.
    /// </summary>
    public float riseTime = 0.2f;

    /// <summary>
    /// Jump flight time.
    /// </summary>
    public float flightTime = 1f;

    /// <summary>
    /// Initial view position.
    /// </summary>
    Vector3 initialPosition = Vector3.zero;

    /// <summary>
    /// Init the specified forced.
    /// </summary>
    /// <param name="forced">If is set to <c>true</c> forced.</param>
    public override void Init(bool forced = false)
    {
        // A jump begun in the air counts only if forced; otherwise Move stops after the first
        // frame.
        this.isInCorrectState = forced || this.legCollider.isGrounded;
        this.initialPosition = this.view.localPosition;
        this.timer = 0f;
    }

    public override void Init()
    {
        this.Init(false);
    }

    public override bool Move(float deltaTime)
    {
        if (!canMove)
            return true;
        this.runMovement.Move(deltaTime);
        // Height is sampled before the timer advances, so the first frame is at height zero.
        this.view.localPosition = this.initialPosition + Vector3.up * this.GetHeightAtTime(this.timer);
        this.timer += deltaTime;
        // The jump ends after riseTime plus flightTime (1.2 s by default) or right away if it did
        // not start grounded.
        return this.timer <= this.GetJumpTime() && this.isInCorrectState;
    }

    public float GetJumpTime()
    {
        return this.riseTime + this.flightTime;
    }

    public float GetHeightAtTime(float t)
    {
        float angle = 0f;
        if (t >= this.riseTime)
        {
            // After riseTime the height holds at full jumpHeight; the rise follows a quarter sine,
            // so half of riseTime gives about 0.71 of jumpHeight.
            angle = Mathf.PI / 2f;
        }
        else
        {
            angle = t / this.riseTime * Mathf.PI * 0.5f;
        }

        return Mathf.Sin(angle) * this.jumpHeight;
    }
}
