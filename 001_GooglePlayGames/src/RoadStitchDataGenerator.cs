/*
 * Links the roads of neighbouring blocks whose ends meet. Initialize visits each block, takes its
 * neighbours whose world index is not lower, and tries every pair of their roads. TryStitchRoads
 * compares the two ends of each road. At the first pair of ends within 1.5 units, it creates a
 * RoadStitcher on each road at that end, and the two stitchers point to each other. The stitch is
 * Border when the blocks' up vectors differ and Normal otherwise.
 */
using UnityEngine;

public class RoadStitchDataGenerator : MonoBehaviour
{
	public BuildNeighbourMap neighbourMap;
	float roadStitchThreshold = 1.5f;
	
	private bool TryStitchRoads(Road fromRoad, Road toRoad, Block fromBlock, Block toBlock)
	{

		float progress1 = 0;
		float progress2 = 0;
		bool found = false;
		
		// The counters step by 1, so only progress 0 and 1, the road ends, are tried: four
		// combinations in all.
		for (progress1 = 0; progress1 <= 1; progress1++)
		{
			for (progress2 = 0; progress2 <= 1; progress2++)
			{
				Vector3 point1 = fromRoad.GetPointByProgress(progress1);
				Vector3 point2 = toRoad.GetPointByProgress(progress2);
				
				float sqrDist = (point2 - point1).sqrMagnitude;
				// Example: ends 1.2 apart give 1.44 against the threshold 2.25, so they are
				// stitched.
				found = sqrDist <= roadStitchThreshold * roadStitchThreshold;
				
				if (found)break;
			}
			if (found)break;
		}
		
		if (found)
		{
			var stitchType = RoadStitcher.StitchType.Normal;
			// Unity's Vector3 equality is approximate, so nearly equal up vectors count as the
			// same.
			if (fromBlock.up != toBlock.up)
				stitchType = RoadStitcher.StitchType.Border;

			RoadStitcher stitcher1 = RoadStitcher.Create(fromRoad, fromBlock, progress1, stitchType);
			RoadStitcher stitcher2 = RoadStitcher.Create(toRoad, toBlock, progress2, stitchType);
			
			stitcher1.toStitch = stitcher2;
			stitcher2.toStitch = stitcher1;
		}
		
		return found;
		
	}
	
	public void Initialize()
	{
		int blocksCount = WorldEditor.Find().blocks.Length;
		WorldEditor edit = WorldEditor.Find();

		// Each pair of neighbours is stitched once, from the block with the lower index.
		for (int i = 0; i < blocksCount; i++)
		{
			Block block = edit.blocks[i].GetComponentInChildren<Block>();
			Road[] roads = block.roads;
			WorldBlock[] neighBlocks = edit.GetNeighboursToBlockAtPoint(block.position);
			
			for (int j = 0; j < neighBlocks.Length; j++)
			{
				if (neighBlocks[j].indexInWorld < i) continue;
				Block otherBlock = neighBlocks[j].GetComponentInChildren<Block>();
				
				for (int k = 0; k < roads.Length; k++)
				{
					for (int l = 0; l < otherBlock.roads.Length; l++)
					{
						TryStitchRoads(roads[k], otherBlock.roads[l], block, otherBlock);
					}
				}
			}
			
		}
	}
}
