using UnityEngine;

/// <summary>
/// Obstacle that slides sideways across lines so it reaches its scheme line as the hero arrives.
/// </summary>
public class AcrossMovingObstacle : Obstacle
{
    private void Move(float deltaTime)
    {
        // Distance along the road stays fixed; only the line value grows with speed.
        position = schemeObject.road.GetPointByDistance(schemeObject.distance, line += speed * deltaTime);
    }

    [ContextMenu("OnInstantiate")]
    private void OnInstantiate()
    {
        target = Hero.Find().movement;

        if (schemeObject.spawner)
        {
            impactDistance = schemeObject.distance;
            // Covers the start shift plus the gap between the target line and line 1 in road
            // scale, within timeUntilImpact; e.g. (10 + 1*2)/3 = 4 per second.
            speed = (shiftFromImpactPoint + Mathf.Abs(schemeObject.line - 1) * schemeObject.road.scale) / timeUntilImpact;
            line = schemeObject.line - shiftFromImpactPoint;
            // Kept still until the hero enters its road.
            enabled = false;
            Move(0);

        }
    }

    void OnHeroRoadEnter()
    {
        enabled = true;
    }

    void Start()
    {
        // SchemeObject sends OnInstantiate while the pooled object is inactive, where no message
        // arrives, so the slider is set up and started as the hero enters its road, and stopped
        // when he is on another.
        enabled = false;
        Hero.Find().movementState.onRoadChange += state =>
        {
            if (gameObject.activeInHierarchy && schemeObject.spawner && state.road == schemeObject.road)
            {
                OnInstantiate();
                OnHeroRoadEnter();
            }
            else
            {
                enabled = false;
            }
        };
    }

    void FixedUpdate()
    {
        // Moves only once the hero is within timeUntilImpact seconds of it at current speed; zero
        // hero speed divides by zero.
        if (Mathf.Abs(target.absoluteDistance - schemeObject.distance) / target.speed <= timeUntilImpact)
        {
            Move(Time.deltaTime);
        }
    }

    public SchemeObject schemeObject;

    public Movement target;
    public float timeUntilImpact;
    public float impactDistance;
    public float line;
    public float shiftFromImpactPoint = 10;
    public float speed = 1;
}
