/*
 * Maps distances along a NURBS curve to world points and orientations, rotating them by the road's
 * rotation and offsetting them by its position. It has three lanes spaced sideways by scale. The
 * relative methods take a direction sign: a negative direction measures distance from the far end
 * and mirrors the lane index, so movements both ways use the same local coordinates. Distances
 * past either end are extended along the road's forward axis at that distance. Enter, Leave and
 * ReachEnd only raise events, and RoadStitcher attaches its transfer logic to them.
 */
using UnityEngine;
using System;

public class Road : MonoBehaviour 
{
    public ComplexNURBS curve;

    /// <summary>
    /// Default empty handlers let these events be raised without null checks.
    /// </summary>
    public event Action<Road, Movement> onEnter = (Road road, Movement movement) => { }; 
    public event Action<Road, Movement> onLeave = (Road road, Movement movement) => { }; 
    public event Action<Road, Movement> onEndReached = (Road road, Movement movement) => { };

    /// <summary>
    /// Lane count. Lanes are indexed 0 to 2, with 1 in the centre; LocalOffsetToGlobal mirrors them
    /// using this value.
    /// </summary>
    private int roadCount = 3;
    /// <summary>
    /// World spacing between neighbouring lanes.
    /// </summary>
    public float scale = 1.25f;

    public Vector3 GetPointByDistance(float distance)
    {
        Vector3 result = rotation * curve.GetPointByDistance(distance);
        // Past either end, the overshoot is added along the forward axis of the rotation at that
        // distance.
        if (distance > GetLength() || distance < 0)
        {
            Vector3 add = GetRotationByDistance(distance) * Vector3.forward;
            
            // Here distance > 0 means past the far end, so only the part beyond the length is
            // added. For example, with length 50 a distance of 60 adds 10 units forward, and -5
            // adds 5 units backward.
            if (distance > 0)
            {
                add *= distance - GetLength();
            }
            else
            {
                add *= distance;
            }

            result += add;
        }
        return result + position;
    }

    public PointInfo GetPointInfoByDistance(float distance, float lineOffset, float direction)
    {
        // Converts to the road's own distance and lane before sampling, so callers can pass values
        // relative to their direction of travel.
        distance = LocalDistanceToGlobal(distance, direction);
        lineOffset = LocalOffsetToGlobal(lineOffset, direction);

        Quaternion rot = GetRotationByDistance(distance);
        Vector3 sideOffset = rot * Vector3.right;
        // Centres the lanes: lanes 0, 1 and 2 give offsets -1, 0 and +1. With scale 1.25, lane 2
        // sits 1.25 units to the right.
        lineOffset -= 1;
        sideOffset *= lineOffset;

        Vector3 point = GetPointByDistance(distance);

        Quaternion lookRotation = Quaternion.identity;

        // A negative direction turns the result 180 degrees about up, so the rotation faces the
        // way of travel.
        if (direction < 0)
        {
            lookRotation = Quaternion.AngleAxis(180, Vector3.up);
        }

        return new PointInfo()
        {
            position = point + sideOffset * scale,
            rotation = rot * lookRotation
        };
    }

    /// <summary>
    /// Same lane offset as above, but distance and lane are taken as already global.
    /// </summary>
    public Vector3 GetPointByDistance(float distance, float lineOffset)
    {
        Quaternion rot = GetRotationByDistance(distance);
        Vector3 sideOffset = rot * Vector3.right;
        lineOffset -= 1;
        sideOffset *= lineOffset;

        Vector3 point = GetPointByDistance(distance);
        return point + sideOffset * scale;
    }

    public float GetPointProjectionToParameter(Vector3 point)
    {
        // Converts to transform-local space before projecting onto the curve. The Fast and Precise
        // versions differ only in which curve projection they call.
        point = transform.InverseTransformPoint(point);
        return curve.FastProjectPointOnSegment(point);
    }

    public float GetPointProjectionToParameterPrecise(Vector3 point)
    {
        point = transform.InverseTransformPoint(point);
        return curve.PreciseProjectPointOnSegment(point);
    }

    public Quaternion GetRotationByDistance(float distance, float offset = 0)
    {
        // The curve rotation at distance, multiplied by the road's rotation.
        return rotation * curve.GetRotationByDistance(distance);
    }

    public float GetLength()
    {
        return curve.length;
    }

    public Vector3 GetPointByRelativeDistance(float distance, float lineOffset, float direction)
    {
        distance = LocalDistanceToGlobal(distance, direction);
        lineOffset = LocalOffsetToGlobal(lineOffset, direction);

        return GetPointByDistance(distance, lineOffset);
    }

    public Quaternion GetRotationByRelativeDistance(float distance, float direction)
    {
        Quaternion addon = Quaternion.identity;
        if (direction < 0)
        {
            addon = Quaternion.AngleAxis(180, Vector3.up);
        }
        
        // Only distance is mirrored here. The 180-degree turn is applied on the right, about the
        // road's local up.
        distance = LocalDistanceToGlobal(distance, direction);

        return GetRotationByDistance(distance) * addon;
    }

    public Quaternion GetRotationByRelativeProgress(float progress, float direction)
    {
        // progress is a fraction of the length. For example, 0.5 on a road of length 40 becomes
        // distance 20 before mirroring.
        return GetRotationByRelativeDistance(progress * GetLength(), direction);
    }

    public Vector3 GetPointByProgress(float progress)
    {
        return GetPointByDistance(progress * GetLength());
    }

    public Vector3 GetPointByProgress(float progress, float lineOffset)
    {
        return GetPointByDistance(progress * GetLength(), lineOffset);
    }

    public Vector3 GetPointByRelativeProgress(float progress, float lineOffset, float direction)
    {
        // For a negative direction, progress is mirrored as 1 - progress, so 0.2 becomes 0.8.
        if (direction < 0)
        {
            progress = 1 - progress;
        }

        lineOffset = LocalOffsetToGlobal(lineOffset, direction);

        return GetPointByProgress(progress, lineOffset);
    }

    public float LocalOffsetToGlobal(float lineOffset, float direction)
    {
        if (direction < 0)
        {
            // Mirrors the lane for a negative direction: 0 becomes 2, 1 stays 1, and 2 becomes 0.
            lineOffset = roadCount - 1 - lineOffset;
        }

        return lineOffset;
    }

    public float LocalDistanceToGlobal(float distance, float direction)
    {
        if (direction < 0)
        {
            // For example, with length 40, distance 10 in a negative direction becomes 30.
            distance = GetLength() - distance;
        }

        return distance;
    }

    public void Enter(Movement enteringMovement)
    {
        onEnter(this, enteringMovement);
    }

    public void Leave(Movement leavingMovement)
    {
        onLeave(this, leavingMovement);
    }

    public void ReachEnd(Movement reachingMovement)
    {
        onEndReached(this, reachingMovement);
    }
}
