using UnityEngine;

/// <summary>
/// Отвечает за перемход с одного хижвея на другой
/// </summary>
public class RoadSwitcher : BlockObject
{
    /// <summary>
    /// Если требуется для визора. Откуда переключаемся
    /// </summary>
    public Road fromRoad;
    /// <summary>
    /// Если требуется для визора. Куда переключаемся
    /// </summary>
    public Road toRoad;

    /// <summary>
    /// Дистанция на хайвей к которому подкл. Hero
    /// </summary>
    public float distanceFrom;
    public float lengthFrom;
    public float distanceTo;
    public float lengthTo;
    /// <summary>
    /// Инвертирует направление движения при переходе.
    /// </summary>
    public bool inverseDirection;

    public Movement targetMovement;
    
    private float step = 0.1f;
    public int fromLine = 1;
    public int toLine = 1;

    /// <summary>
    /// Enabled by entering fromRoad, not by entering the block; OnBlockEnter is overridden so the
    /// block cannot enable it.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        fromRoad.onEnter += OnRoadEnter;
    }

    private void OnRoadEnter(Road road, Movement movement)
    {
        this.enabled = true;
        targetMovement = movement;
    }

    public override void OnBlockEnter(Block block)
    {
        // Трансфер не работает, пока не контроллер не захватит информаци о new Road
    }

    void FixedUpdate()
    {
        if (IsTransitionAvailable())
        {
            targetMovement.road = toRoad;
            // With negative direction the lane index is mirrored: lane 0 becomes 2.
            targetMovement.line = Hero.Find().movementState.direction > 0 ? toLine : 2 - toLine;
            // Direction flips when the lane changes or an inverse is asked for; both together
            // still flip only once.
            if (toLine != fromLine || inverseDirection)
            {
                targetMovement.direction *= -1;
            }

            // The distance on the new road is found by projecting the current position onto it.
            targetMovement.absoluteDistance = GetTransitionProgress();
        }
    }

    private bool IsTransitionAvailable()
    {
        // Roads are compared by name, and the transfer also needs the hero's current block to be
        // this one and lane changes to be enabled.
        return targetMovement.road.name == fromRoad.name &&
            targetMovement.absoluteDistance.InRange(distanceFrom, distanceFrom + lengthFrom) &&
            targetMovement.absoluteLine == fromLine &&
            parentBlock == Hero.Find().movementState.block &&
            targetMovement.movementState.enableChange;
    }

    private float GetTransitionProgress()
    {
        return toRoad.GetPointProjectionToParameterPrecise(targetMovement.position);
    }

    void DrawDebugGizmos(Road road, float from, float to, int line, Color color)
    {
        if (!road) return;

        Gizmos.color = color;
        for (float i = from; i <= to; i += step)
        {
            Gizmos.DrawWireSphere(road.GetPointByDistance(i, line), 0.15f);
        }
    }

    void OnDrawGizmos()
    {
        DrawDebugGizmos(fromRoad, distanceFrom, distanceFrom + lengthFrom, fromLine, Color.yellow);
        DrawDebugGizmos(toRoad, distanceTo, distanceTo + lengthTo, toLine, Color.blue);
    }
}
