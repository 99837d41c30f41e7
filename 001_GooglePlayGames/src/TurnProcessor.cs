/*
 * Yaws the camera while the hero turns relative to its block, acting only when the incoming dv is
 * under 0.2 in magnitude, and it zeroes dv. The rotation turns by maxRiseAngle times a progress
 * value. The side comes from the hero's forward against the block right stored at the last block
 * change. It always returns true.
 */
using UnityEngine;

public class TurnProcessor : CameraProcessor
{
    public float minAngle = 16f;
    public float startRotationAngle = 16f;
    public float maxRotation = 45f;
    public float maxRiseAngle = 45;
    public float speed = 10f;

    private Hero hero;

    private Vector3 blockRight;

    public float dir = 1;

    void Start()
    {
        hero = Hero.Find();
        hero.movementState.onBlockChange += HandleOnBlockChange;
    }

    void HandleOnBlockChange(MovementState arg1, Block arg2, Block arg3)
    {
        blockRight = hero.right;
    }

    public override bool Process(ref Vector3 newPos,
                                 ref Quaternion newRot,
                                 ref float dv)
    {
        if (Mathf.Abs(dv) - 0.2f >= 0)
            return true;

        dv = 0;

        var angle = Vector3.Angle(
            Hero.Find().forward,
            Hero.Find().movementState.block.forward
            ) % 90;

        float previousDir = dir;
        dir = Mathf.Sign(Vector3.Dot(hero.forward, blockRight));

        if (dir == 0)
        {
            dir = previousDir;
        }

        // maxRotation holds the progress: inside the window it keeps its largest value, peaking at
        // 1 at 45 degrees; for example, start 16 and angle 30 give 14/29 ≈ 0.48. Outside the
        // window it resets to 0.
        if (angle > startRotationAngle && angle < 90 - startRotationAngle)
        {
            var angleBeyondStart = angle < 45
                            ? angle - startRotationAngle
                            : -(angle - 90 + startRotationAngle);

            maxRotation = angleBeyondStart / (45 - startRotationAngle) > maxRotation
                ? angleBeyondStart / (45 - startRotationAngle)
                : maxRotation;
        }
        else
        {
            maxRotation = 0;
        }
        
        Road road = Hero.Find().movementState.road;

        Quaternion euler = Quaternion.Euler(Vector3.up * maxRiseAngle * maxRotation * dir);
        newRot = Quaternion.Lerp(transform.rotation, hero.rotation * euler, speed * Time.deltaTime);

        return true;
    }
}
