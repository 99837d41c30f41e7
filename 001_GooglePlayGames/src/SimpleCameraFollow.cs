/*
 * Positions a camera rig at the hero and layers several effects on it each physics step. The rig
 * follows the hero with lane and jump offsets and looks along the hero's forward, which is
 * flattened onto the current block's plane except during a face jump. Progress values in 0..1 for
 * face jump, border crossing, hit and finish scale the child camera's distance and pitch, and
 * turns or border crossings add a smoothed yaw. Block vectors are recomputed on each block change.
 * Hero, mission and run events set the hit and finish flags that drive the timed progress values.
 */
using UnityEngine;

public class SimpleCameraFollow : MonoBehaviour
{
    public float lineShiftOffest = 0.25f;
    public float upShiftOffest = 1.0f;

    public float turnDeviationAngleOffset = 10.0f;
    public float maxDeviationAngle = 30.0f;
    public float deviationAngleSpeed = 10.0f;

    public float edgeCameraDistance = 10f;
    public float edgeCameraTangageAngle = 17.0f;
    public float edgeOffset = 7.0f;

    public float borderCameraDistance = 10f;
    public float borderDeviationAngle = 30.0f;
    public float borderCameraTangageAngle = 10.0f;
    public float borderOffset = 3.0f;

    private Hero hero;
    private Vector3 cameraInitialPosition;
    private Quaternion cameraInitialRotation;

    public bool resetPosition;

    public Transform cameraTransform;

    public float hitCameraDistance = 2f;
    public float hitCameraTangageAngle = 10.0f;

    public float hitTime = 0.2f;

    private bool wasImpact;

    private float lastDeviationAngle;
    private float maxHeroTurnProgress;
    private float lastHitProgress;

    public float finishCameraDistance = -5f;
    public float finishCameraTangageAngle = -10.0f;
    public float finishTime = 1.0f;

    /// <summary>
    /// Starts true, so finish progress climbs toward 1 until the OnStartRun event sets it false.
    /// </summary>
    private bool wasFinish = true;

    private float lastFinishProgress;

    private Vector3 currentBlockUp;
    private Vector3 currentBlockForward;
    private Vector3 currentBlockRight;

    private Vector3 heroForwardMask;

    public Vector3 borderTransition;

    private float turnDirection = 1f;

    private float cubeSideSize = 123.5f;

    void Start()
    {
        hero = Hero.Find();

        cameraInitialPosition = cameraTransform.localPosition;
        cameraInitialRotation = cameraTransform.localRotation;

        // Clamped to 0..45 so the window offset..90-offset used by GetHeroTurnProgress stays
        // valid.
        turnDeviationAngleOffset = Mathf.Clamp(turnDeviationAngleOffset, 0.0f, 45.0f);

        hero.onReset += (a) => HoldPosition(true);

        hero.movementState.onBlockChange += HandleonBlockChange;
        // Only obstacle and water deaths set wasImpact; any other death type keeps its current
        // value.
        hero.onDie += (Hero h, int deathType) => wasImpact = deathType == (int)HeroDeathState.Types.TouchObstacle || deathType == (int)HeroDeathState.Types.FallToWater ? true : wasImpact;
        hero.onSetInitialState += (a) => wasImpact = true;
        hero.onDead += (a) =>
        {
            wasFinish = true;
            lastFinishProgress = 1;
        };
        hero.onBorn += (a) => wasImpact = false;
        hero.onRegen += (a) => wasImpact = false;

        Finder.Find<MissionManager>().onMissionStart += (a) =>
        {
            wasFinish = true;
            lastFinishProgress = 1;
        };

        EventDispatcher.RegisterEvent("OnStartRun", this, (obj) =>
        {
            // With lastFinishProgress at 1, clearing the flag makes the finish effect ease out
            // over finishTime.
            wasFinish = false;
            lastFinishProgress = 1;
        });

        Finder.Find<MissionManager>().onMissionFinish += (a) => wasFinish = true;
    }

	void FixedUpdate()
    {
        // While holding, each step snaps the rig to the hero and skips all effects; ResetCamera
        // counts the hold down.
        if (resetPosition)
        {
            if (hero)
                ResetCamera();
            return;
        }

        // Calculate position for that frame
        UpdatePosition();

        var faceJumpProgress = GetFaceJumpProgress();
        var borderProgress = GetBorderProgress();

        bool isFaceJumping = faceJumpProgress != 0;
        bool isBorderCrossing = borderProgress != 0;

        LookForward(!isFaceJumping);

        // A border crossing cancels the hit state, so hit progress starts falling back to 0.
        wasImpact = isBorderCrossing ? false : wasImpact;

        var hitProgress = GetHitProgress(wasImpact);
        var finishProgress = GetFinishProgress(wasFinish);

        // Distance offsets add up; for example, face jump progress 0.5 with edgeCameraDistance 10
        // and nothing else moves the camera 5 units along its initial local direction.
        UpdateCameraDistance(
            faceJumpProgress * edgeCameraDistance
            + borderProgress * borderCameraDistance
            + hitProgress * hitCameraDistance
            + finishProgress * finishCameraDistance
        );

        UpdateCameraTangage(
            faceJumpProgress * edgeCameraTangageAngle
            + borderProgress * borderCameraTangageAngle
            + hitProgress * hitCameraTangageAngle
            + finishProgress * finishCameraTangageAngle
        );

        var deviationAngle = 0f;

        if (!isFaceJumping && !isBorderCrossing)
        {
            var headToTurnDot = Vector3.Dot(transform.forward, currentBlockRight);
            var turnProgress = GetHeroTurnProgress();

            // The direction is updated only while a turn is in progress, so the yaw keeps its last
            // sign as it eases back to zero.
            if (turnProgress != 0)
            {
                turnDirection = Mathf.Sign(headToTurnDot);
            }

            deviationAngle += maxDeviationAngle * turnProgress * turnDirection;
        }

        if (isBorderCrossing)
        {
            // Mathf.Sign gives +1 when the dot product is zero or positive and -1 otherwise; this
            // flag mirrors both the yaw and the x of borderTransition.
            var dirFlag = Mathf.Sign(Vector3.Dot(hero.movement.block.right, currentBlockForward));

            deviationAngle += borderDeviationAngle * borderProgress * dirFlag;

            var target = borderTransition;
            target.x *= dirFlag;

            // Added after UpdateCameraDistance has already set the local position this step, so
            // this offset stacks on top of it.
            cameraTransform.localPosition += target * borderProgress;
        }

        UpdateRotation(deviationAngle);
	}

    void UpdatePosition()
    {
        
        // Lane offset 1 gives no sideways shift, and the jump shift is only the part of the view's
        // height above upShiftOffest.
        var positionShift = transform.right * (hero.movementState.currentOffset - 1) * -lineShiftOffest;
        var jumpShift = hero.up * Mathf.Clamp(hero.view.localPosition.y - upShiftOffest, 0, float.PositiveInfinity);

        transform.position = hero.position + positionShift + jumpShift;
    }

    void LookForward(bool alignToUp)
    {
        var targetForward = hero.forward;

        if (alignToUp)
        {
            // Zeroes the forward component along the block's up axis, so the rig looks along the
            // block plane.
            for (int i = 0; i < 3; i++)
            {
                targetForward[i] *= heroForwardMask[i];
            }
        }

        transform.LookAt(targetForward + transform.position, currentBlockUp);
    }

    void UpdateCameraDistance(float distance)
    {
        // The camera moves along its initial local direction from its initial position; a distance
        // of 0 restores the initial position.
        cameraTransform.localPosition = cameraInitialPosition.normalized * distance + cameraInitialPosition;
    }

    void UpdateCameraTangage(float angle)
    {
        cameraTransform.localRotation = cameraInitialRotation * Quaternion.Euler(Vector3.right * angle);
    }

    void UpdateRotation(float targetAngle)
    {
	    // A factor of speed / gap * dt moves about deviationAngleSpeed*dt degrees per step
	    // whatever the gap; for example, speed 10 and dt 0.02 move 0.2 degrees. A zero gap gives
	    // an infinite factor, which Lerp clamps to 1.
	    lastDeviationAngle = Mathf.Lerp(lastDeviationAngle,
                                            targetAngle,
                                            deviationAngleSpeed / Mathf.Abs(targetAngle - lastDeviationAngle) * Time.deltaTime);

        // LookForward resets the facing each step, so this rotation acts as an offset from that
        // facing rather than adding up over steps.
        transform.RotateAround(transform.position, transform.up, lastDeviationAngle);
    }

    float GetHeroTurnProgress()
    {
        // Angle mod 90 measures how far the rig faces from a block axis. Inside the window,
        // progress peaks at 1 at 45 degrees; for example, offset 10 and angle 30 give 20/35 ≈
        // 0.57. Progress only grows inside the window and drops to 0 outside it.
        var angleToRight = Vector3.Angle(transform.forward, currentBlockForward) % 90;

        if (angleToRight > turnDeviationAngleOffset && angleToRight < 90 - turnDeviationAngleOffset)
        {
            var turnAngle = angleToRight < 45 
                          ? angleToRight - turnDeviationAngleOffset 
                          : 90 - turnDeviationAngleOffset - angleToRight;

            var progress = turnAngle / (45 - turnDeviationAngleOffset);

            maxHeroTurnProgress = progress > maxHeroTurnProgress ? progress : maxHeroTurnProgress;
        }
        else
        {
            maxHeroTurnProgress = 0f;
        }

        return maxHeroTurnProgress;
    }

    float GetFaceJumpProgress()
    {
        float progress = 0f;

        // Uses the axis where the block forward has its largest magnitude; ties keep the earlier
        // axis, and an all-zero vector uses axis 0.
        int axisIndex = 0;
        var max = 0f;

        // determine main axis
        for (int i = 0; i < 3; i++)
        {
            var currentMaxValue = Mathf.Abs(currentBlockForward[i]);

            if (currentMaxValue > max)
            {
                axisIndex = i;
                max = currentMaxValue;
            }
        }

        var value = Mathf.Abs(hero.position[axisIndex]);

        // The hero's coordinate on that axis, clamped to cubeSideSize, gives the distance left to
        // the edge. Progress runs from 0 at edgeOffset away to 1 at the edge; for example,
        // edgeOffset 7 at 3.5 away gives 0.5.
        var distToEdge = cubeSideSize - Mathf.Clamp(value, 0, cubeSideSize);

        if (distToEdge <= edgeOffset)
        {
            progress = 1 - distToEdge / edgeOffset;
        }

        return progress;
    }

    float GetBorderProgress()
    {
        float progress = 0f;

        int axisIndex = 0;
        var max = 0f;

        // determine main axis
        for (int i = 0; i < 3; i++)
        {
            var currentMaxValue = Mathf.Abs(currentBlockRight[i]);

            if (currentMaxValue > max)
            {
                axisIndex = i;
                max = currentMaxValue;
            }
        }

        // Same edge measure as GetFaceJumpProgress, but along the block right axis and over
        // borderOffset.
        var value = Mathf.Abs(hero.position[axisIndex]);

        var distToEdge = cubeSideSize - Mathf.Clamp(value, 0, cubeSideSize);

        if (distToEdge <= borderOffset)
        {
            progress = 1 - distToEdge / borderOffset;
        }

        return progress;
    }

    float GetHitProgress(bool toHitState)
    {
        // Moves toward 1 in the hit state and toward 0 outside it, by deltaTime/hitTime per step;
        // for example, hitTime 0.2 and dt 0.02 take ten steps.
        if (toHitState && lastHitProgress < 1 || !toHitState && lastHitProgress > 0 )
        {
            float delta = Time.deltaTime / hitTime;

            delta = toHitState ? delta : -delta;

            lastHitProgress = Mathf.Clamp(lastHitProgress + delta, 0, 1);
        }

        return lastHitProgress;
    }

    float GetFinishProgress(bool toFinishState)
    {
        // Same ramp as GetHitProgress, timed by finishTime.
        if (toFinishState && lastFinishProgress < 1 || !toFinishState && lastFinishProgress > 0)
        {
            float delta = Time.deltaTime / finishTime;

            delta = toFinishState ? delta : -delta;

            lastFinishProgress = Mathf.Clamp(lastFinishProgress + delta, 0, 1);
        }

        return lastFinishProgress;
    }

    void HandleonBlockChange(MovementState sender, Block oldBlock, Block newBlock)
    {
        CalculateBlockVectors(newBlock);
    }

    void CalculateBlockVectors(Block block)
    {
        currentBlockUp = block.up;

        // build heroForwardMask
        heroForwardMask = Vector3.one;

        // The int cast truncates, so only an up component with magnitude of at least 1 masks its
        // axis; a tilted up with all components under 1 masks nothing.
        if ((int)currentBlockUp.x != 0)
        {
            heroForwardMask.x = 0;
        }

        if ((int)currentBlockUp.y != 0)
        {
            heroForwardMask.y = 0;
        }

        if ((int)currentBlockUp.z != 0)
        {
            heroForwardMask.z = 0;
        }

        // Forward and right are masked onto the block plane; components above 0.2 in magnitude
        // snap to ±1, and smaller ones keep their value.
        currentBlockForward = hero.forward;

        for (int i = 0; i < 3; i++)
        {
            currentBlockForward[i] *= heroForwardMask[i];

            if (Mathf.Abs(currentBlockForward[i]) > 0.2f)
            {
                currentBlockForward[i] = Mathf.Sign(currentBlockForward[i]);
            }
        }

        currentBlockRight = hero.right;

        for (int i = 0; i < 3; i++)
        {
            currentBlockRight[i] = currentBlockRight[i] * heroForwardMask[i];

            if (Mathf.Abs(currentBlockRight[i]) > 0.2f)
            {
                currentBlockRight[i] = Mathf.Sign(currentBlockRight[i]);
            }
        }
    }

    private int resetCount;

    public void HoldPosition(bool hold)
    {
        resetPosition = hold;

        // Ten ResetCamera steps follow before the hold ends on its own; passing false ends it at
        // once.
        resetCount = hold ? 10 : 0;
    }

    void ResetCamera()
    {
        transform.position = hero.position;
        transform.rotation = hero.rotation;

        cameraTransform.localPosition = cameraInitialPosition;
        cameraTransform.localRotation = cameraInitialRotation;

        // Rebuilds the block vectors from the hero's current block instead of waiting for a block
        // change.
        CalculateBlockVectors(hero.movement.block);

        lastDeviationAngle = 0.0f;

        resetCount--;

        resetPosition = resetCount <= 0 ? false : resetPosition;
    }
}
