/*
 * Holds the per-target movement data that Movement subclasses read and write: distance, line,
 * offset, speed, direction, and the current block and road. Block and road changes go through
 * setters that are ignored while enableChange is false and that raise change events.
 */
using System;

using UnityEngine;

/// <summary>
/// Movement state.
/// </summary>
public class MovementState : MonoBehaviour
{
    public float distance;
    public event Action<MovementState, Block, Block> onBlockChange = (a, b, c) => { };
    public event Action<MovementState> onRoadChange = (a) => { };

    [SerializeField]
    Block currentBlock;
    [SerializeField]
    Road currentRoad;
    public int line = 1;
    public float speed = 1f;
    public float direction = 1f;
    public float currentOffset = 1f;
    public bool enableChange = true;

    public static float additionalSpeed = 0f;

    /// <summary>
    /// Gets or sets the current block to walk on.
    /// </summary>
    /// <value>The block.</value>
    public Block block
    {
        get { return this.currentBlock; }
        set {
            if (this.enableChange)
            {
                // Fires before the field changes, so handlers get the old block and the new one.
                this.onBlockChange(this, this.currentBlock, value);
                this.currentBlock = value;
            }
        }
    }

    public float relativeDistance
    {
        get
        {
            // Converts between stored distance and distance measured in the travel direction: road
            // length 100, distance 30 and direction -1 give 70.
            return this.direction > 0f ? this.distance : this.road.GetLength() - this.distance;
        }

        set
        {
            this.distance = this.direction > 0f ? value : (this.road.GetLength() - value);
        }
    }

    /// <summary>
    /// Gets or sets current road on which movement target is.
    /// </summary>
    /// <value>The road.</value>
    public Road road
    {
        get { return this.currentRoad; }
        set {
            if (this.enableChange)
            {
                this.currentRoad = value;
                this.onRoadChange(this);
            }
        }
    }

    public static MovementState Find()
    {
        return Finder.Find<MovementState>();
    }

    /// <summary>
    /// Sets the initial block.
    /// </summary>
    /// <param name="toBlock">To block.</param>
    public void SetInitialBlock(Block toBlock)
    {
        if (toBlock == this.currentBlock)
        {
            this.currentBlock.Remove();
        }
        
        Finder.Find<BlockEventDispatcher>().SetStartBlock(null, toBlock);
        // The field is set first, so the setter's onBlockChange reports the same block as both old
        // and new.
        this.currentBlock = toBlock;
        this.block = toBlock;
    }

    void Start()
    {
        if (MissionManager.Find())
        {
            // Each mission start puts the offset back to 1.
            MissionManager.Find().onMissionStart += (a) => { currentOffset = 1;};
        }
    }
}
