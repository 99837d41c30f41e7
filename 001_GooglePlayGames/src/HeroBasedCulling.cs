/*
 * Keeps world blocks near mission blocks visible and hides others as the hero moves between
 * blocks. BuildMap must run first: for each distinct mission block it stores the ids reached by
 * walking neighbours up to RADIUS steps. ChangeBlock compares the old and new blocks' lists,
 * sending HideView to ids found only in the old list and ShowView to ids found only in the new
 * one. It does nothing unless both blocks are map keys.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class HeroBasedCulling : MonoBehaviour
{
	private static Dictionary<int, List<int>> activeBlocksMap = new Dictionary<int, List<int>>();

    public static List<int> shown = new List<int>();

    private const int RADIUS = 3;

    private static List<int> blocks;

    public static void BuildMap(List<int> missionBlocks,
                    List<int> initializedBlocks)
    {
        blocks = initializedBlocks;

        activeBlocksMap.Clear();

        for (int i = 0; i < missionBlocks.Count; i++)
        {
            if (!activeBlocksMap.ContainsKey(missionBlocks[i]))
            {
                activeBlocksMap.Add(missionBlocks[i],
                    GetNeiboursInRadius(missionBlocks[i], RADIUS, null));
            }
        }
    }

    /// <summary>
    /// Returns the block, its direct neighbours, and each neighbour's result at radius - 1; radius
    /// 1 gives the block and its neighbours, and radius 0 gives nothing. Each nested call drops any
    /// id already in the caller's list at the moment it runs.
    /// </summary>
    private static List<int> GetNeiboursInRadius(int blockId, int radius, List<int> exclude )
    {
        var result = new List<int>();

        if (radius <= 0)
            return result;

        var block = WorldEditor.Find().blocks[blockId];

        var blockNeighbours = WorldEditor.Find().GetNeighboursToBlockAtPoint(block.position);

        foreach (var neiboughr in blockNeighbours)
            result.Add(neiboughr.indexInWorld);


        result.Add(blockId);

        foreach (var neiboughr in blockNeighbours)
			result.AddRange(GetNeiboursInRadius(neiboughr.indexInWorld, radius - 1, result));

        if (exclude != null)
            result.RemoveAll(e => exclude.Contains(e));

        return result;
    }

	public static void ShowBlock(int index)
    {
        // The dictionary indexer throws KeyNotFoundException when index was not a mission block
        // passed to BuildMap.
        foreach (var item in activeBlocksMap[index])
        {
            WorldEditor.Find().blocks[item].instance.SendMessage("ShowView");
        }
    }

	public static void HideBlock(int index)
    {
        WorldEditor.Find().blocks[index].instance.SendMessage("HideView");

        shown.Remove(index);
    }

    public static void HideAll()
    {
        // Each HideBlock removes the first entry, so the loop ends once the list is empty.
        while(shown.Count > 0)
            HideBlock(shown[0]);

        shown.Clear();
    }

    public static void ChangeBlock(int oldBlock, int newBlock)
    {
        if (!activeBlocksMap.ContainsKey(oldBlock) || !activeBlocksMap.ContainsKey(newBlock))
            return;

        // Where is lazy, so both filters run during the loops below, against the map lists as they
        // are at that point.
        var blocksToHide = activeBlocksMap[oldBlock].Where(e => !activeBlocksMap[newBlock].Contains(e));

        var blocksToShow = activeBlocksMap[newBlock].Where(e => !activeBlocksMap[oldBlock].Contains(e));

        foreach (var bId in blocksToHide)
        {
            shown.Remove(bId);
         
			WorldEditor.Find().blocks[bId].instance.SendMessage("HideView");
        }

        foreach (var bId in blocksToShow)
        {
            WorldEditor.Find().blocks[bId].instance.SendMessage("ShowView");
        }
    }
}
