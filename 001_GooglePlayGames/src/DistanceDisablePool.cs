/*
 * Keeps the views of blocks near the hero shown. On each block change, it asks the neighbour map
 * for the blocks within blockQueryDepth of the new block. It hides blocks that left the set, then
 * shows the whole new set. Awake subscribes and then applies the hero's current block at once.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class DistanceDisablePool : MonoBehaviour
{
	public bool cullWithBounds = false;
	public int blockQueryDepth = 2;
	List<Block> currentBlockSet = new List<Block>();
	
	void Awake()
	{
		Finder.Find<MovementState>().onBlockChange += OnMovementBlockChange;
		ProcessCurrentBlockSet();
	}

	void OnMovementBlockChange(MovementState aMovement, Block fromBlock, Block toBlock)
	{
		List<Block> nextBlockSet = Finder.Find<BuildNeighbourMap>().GetBlockNeighbours(toBlock, blockQueryDepth).ToList();

		foreach (Block block in currentBlockSet)
		{
			// Blocks in both sets are skipped here and shown again below, where Show(true) returns
			// early for views already present.
			if (nextBlockSet.Contains(block)) continue;
			block.activator.Show(false);
		}
		
		currentBlockSet = nextBlockSet;
		
		foreach (Block block in currentBlockSet)
		{
			block.activator.Show(true);
		}

	}

    void ProcessEntity(GameObject camera, DistanceDependentObjectActivation entity)
    {
        entity.UpdateVisibility(camera.transform.position);
        // Bounds culling runs only on an active view with culling enabled and an enabled camera.
        if (entity.isActive && cullWithBounds && camera.camera.enabled)
        {
            entity.objectBounds.Cull(camera.camera);
        }
    }

    void ProcessCurrentBlockSet()
    {
        // The hero already stands on his first block, placed before this pool existed.
        MovementState movement = Finder.Find<MovementState>();
        if (movement.block) OnMovementBlockChange(movement, null, movement.block);
    }
}
