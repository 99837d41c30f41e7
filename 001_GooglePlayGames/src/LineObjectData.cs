/*
 * Describes an object's box on a road in lane terms: a line number, a distance along the road with
 * the length centered on it, and a vertical span that runs from verticalShift up by height.
 */
using System;
using UnityEngine;


[Serializable]
public class LineObjectData
{
    public LineCollider collider;
    public Road road;

    public int line;
    public int initialLine;
    public float distance;
    public float length;
    public float verticalShift;
    public float initialVerticalShift;
    public float height;
    public bool runnable = false;

    public LineObjectData()
    {
    }

    public LineObjectData Copy()
    {
        // The copy's initialLine is taken from the current line, not from the source's
        // initialLine.
        return new LineObjectData()
        {
            collider = collider,
            road = road,
            line = line,
            initialLine = line,
            distance = distance,
            length = length,
            verticalShift = verticalShift,
            height = height,
            initialVerticalShift = initialVerticalShift,
            runnable = runnable
        };
    }

    public float lower { get { return verticalShift; } }
    public float higher { get { return verticalShift + height; } }

    /// <summary>
    /// Example: distance 10 and length 4 give start 8 and end 12.
    /// </summary>
    public float start { get { return distance - length / 2; } }
    public float end { get { return distance + length / 2; } }

}
