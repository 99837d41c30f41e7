using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Interate through blocks to count neighbours of the each block
/// </summary>
public class BuildNeighbourMap : MonoBehaviour
{
    public Dictionary<Block, Block[]> blockNeighbourCache;
    public Dictionary<Block, Block[]> initNeighbourCache;
    List<Vector3> next = new List<Vector3>();


    public void Initialize()
    {
        WorldEditor editor = WorldEditor.Find();

        var blocks = FindObjectsOfType<Block>();
        blockNeighbourCache = new Dictionary<Block, Block[]>(blocks.Length);
        initNeighbourCache = new Dictionary<Block, Block[]>();

        for (int i = 0; i < blocks.Length; i++)
        {
            Block block = blocks[i];

#if UNITY_EDITOR
        Util.EnterTimerTick("init neighbours", gameObject);
#endif
            var roadMap = block.GetComponentInChildren<BlockRoadMap>();
            if (roadMap)
            {
                next.Clear();
                for (int j = 0; j < roadMap.roadMapElements.Length; j++)
                {
                    for (int k = 0; k < roadMap.roadMapElements[j].nextBlocksDirections.Length; k++)
                    {
                        if (!next.Contains(roadMap.roadMapElements[j].nextBlocksDirections[k]))
                        {
                            next.Add(roadMap.roadMapElements[j].nextBlocksDirections[k]); 
                        }
                    }
                }

                List<Block> initNeighbours = new List<Block>();
                for (int j = 0; j < next.Count; j++)
                {
                    initNeighbours.Add(editor.GetBlockInPoint(block.position + block.rotation * next[j] * editor.blockSize));
                }

                initNeighbourCache.Add(block, initNeighbours.ToArray());
            }


            var neighbours = editor.GetNeighboursToBlockAtPoint(block.position);
            Block[] neighbourBlocks = neighbours.SelectNonNull(e => e.GetComponentInChildren<Block>());


            blockNeighbourCache.Add(block, neighbourBlocks);
#if UNITY_EDITOR
        Util.LeaveTimerTick("init neighbours");
#endif
        }
    

    }

    public HashSet<Block> GetBlockNeighbours(Block block,int maxDepth)
    {
        var res = new List<Block>((int)Mathf.Pow(5,maxDepth));
        GetBlockNeighbours_Internal(block, 0, maxDepth, res);
        return new HashSet<Block>(res);
    }

    void GetBlockNeighbours_Internal(Block block, int depth,int maxDepth,List<Block> neighboursBuffer)
    {
        Block[] all = blockNeighbourCache[block];
        for (int i = 0; i < all.Length; i++)
        {
            if (!neighboursBuffer.Contains(all[i]))
            {
                neighboursBuffer.Add(all[i]);
            }

            if (depth < maxDepth)
            {
                GetBlockNeighbours_Internal(all[i], depth + 1,maxDepth,neighboursBuffer);
            }
        }
    }
}
