using System;
using UnityEngine;

/// <summary>
/// Where the block's roads lead: directions, in block space, to the blocks they reach.
/// </summary>
public class BlockRoadMap : MonoBehaviour
{
    public RoadMapElement[] roadMapElements = new RoadMapElement[0];
}

[Serializable]
public class RoadMapElement
{
    public Vector3[] nextBlocksDirections = new Vector3[0];
}
