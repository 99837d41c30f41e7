/*
 * A position-rotation pair, and whether clones are built individually or grouped.
 */
using UnityEngine;

public struct PointInfo
{
    public Vector3 position;
    public Quaternion rotation;
}

public enum SplinePathCloneBuilderMode
{
    CloneIndividual,
    CloneGroup
}
