/*
 * An obstacle that, on enable, places its own Movement on the spawner's road at
 * shiftFromImpactPoint beyond the impact distance, facing the scheme direction. It holds still
 * there until its start trigger fires. After that, each FixedUpdate moves it at the hero's speed
 * with the sign flipped.
 */
using UnityEngine;

public class MovingObstacle : Obstacle
{
    public Trigger startTriggger;
    public SchemeObject schemeObject;
    public Movement movement;

    public Movement target;
    public float timeUntilImpact;
    public float impactDistance;

    public float shiftFromImpactPoint = 10;

    public float speed
    {
        get { return Mathf.Abs(movement.speed); }
    }

    private void OnInstantiate()
    {
        if (!Hero.Find()) return;

        target = Hero.Find().movement;

        if (schemeObject && schemeObject.spawner && movement)
        {
            // Road changes are unlocked for this one assignment and then locked again.
            movement.movementState.enableChange = true;

            movement.movementState.road = schemeObject.road;
            movement.movementState.enableChange = false;


            impactDistance = schemeObject.distance;
            // With a shift of 10 and a speed of 5, the time until impact is 2.
            timeUntilImpact = shiftFromImpactPoint / speed;

            movement.direction = schemeObject.direction;

            // With an impact at 100, a shift of 10 and direction -1, the obstacle starts at 90.
            movement.absoluteDistance = impactDistance + shiftFromImpactPoint * schemeObject.direction;

            // For a negative direction, the lane is mirrored: 0 becomes 2, 2 becomes 0, and 1
            // stays 1.
            movement.line = (movement.direction < 0f) ? Mathf.Abs(2 - schemeObject.spawner.line) : schemeObject.spawner.line;
            movement.ForceLine((movement.direction < 0f) ? Mathf.Abs(2 - schemeObject.spawner.line) : schemeObject.spawner.line);

            movement.Move(0);

            // The zero-length Move shows the obstacle at its start point, and disabling it keeps
            // it there until startTriggger fires.
            movement.enabled = false;
        }
    }

    void Start()
    {
        startTriggger.onEnter += (a, b) =>
        {
            movement.enabled = true;
        };
    }

    void OnHeroRoadEnter()
    {
    }

    void OnEnable()
    {
        OnInstantiate();
    }

    void FixedUpdate()
    {
        if (movement && movement.enabled && Hero.Find())
        {
            movement.speed = -Hero.Find().movementState.speed;

            movement.Move(Time.deltaTime);
        }
    }
}
