/*
 * Moves a camera rig toward the hero each physics step while the hero is alive. It starts from the
 * hero's pose, shifts it sideways by lane offset and upward when the view rises above
 * maxJumpHeightToFollow, then runs the processors in order. It stops at the first processor that
 * returns false; each one may change the pose and the angle value. The rig then eases toward the
 * result, and oldCam stays enabled only while the angle is nonzero.
 */
using UnityEngine;

public class RotatableCamera : MonoBehaviour 
{
    public CameraProcessor[] processors;

    Hero hero;

    public float lineShiftValue = 0.5f;
    public float speed;

    public Transform view;
    public float maxJumpHeightToFollow = 0.2f;

    public float jumpShift = 0.5f;
    public Transform cameraTransform;

    private Quaternion initialRotation;

    public MonoBehaviour oldCam;

    void Start()
    {
        hero = Hero.Find();
        hero.movementState.onBlockChange += HandleOnBlockChange;

        initialRotation = cameraTransform.localRotation;

        MissionManager.Find().onMissionStart += (a) =>
        {
            transform.localRotation = Quaternion.identity;
            oldCam.transform.localRotation = Quaternion.identity;
        };
    }

    void HandleOnBlockChange(MovementState arg1, Block arg2, Block arg3)
    {
        blockRight = hero.right;
    }

    
    Vector3 blockRight = Vector3.zero;

    public float alphaSmooth = 0.98f;
    CurveRun heroRun;

    void FixedUpdate()
    {
        if (hero.alive)
            UpdateCamera();
    }

    void UpdateCamera()
    {
        float targetAngle = Vector3.Angle(hero.movementState.block.up, hero.forward) - 90;

        Vector3 pos = hero.position;

        Quaternion rot = hero.rotation;

        // LINES SHIFT
        float lineShift = (hero.movementState.currentOffset - 1) * -lineShiftValue;

        pos = pos + transform.right * lineShift;

        // UP JUMP SHIFT

        if (view.localPosition.y > maxJumpHeightToFollow)
        {
            pos = pos + hero.up * Mathf.Clamp(view.localPosition.y - jumpShift, 0, float.PositiveInfinity);
        }

        // EDGE JUMP SHIFT


        for (int i = 0; i < processors.Length; i++)
        {
            if (!processors[i].Process(ref pos, ref rot, ref targetAngle))
                break;
        }
        // The factor is 1 - speed*deltaTime, so a larger speed gives a slower follow; Lerp clamps
        // the factor to 0..1.
        transform.position = Vector3.Lerp(transform.position, pos, 1f - speed * Time.deltaTime);
        transform.rotation = Quaternion.Lerp(transform.rotation, rot, 1f - speed * Time.deltaTime);

        oldCam.enabled = Mathf.Abs(targetAngle) > float.Epsilon;
    }
}
