/*
 * Picks a bonus prefab for a position. It finds the world block index and the current scheme name
 * of the block at that point, looks for the bonusMap entry with both, and picks one of that
 * entry's prefabs at random. It returns null when no entry matches or the entry has no prefabs.
 */
using UnityEngine;
using System;
using System.Linq;

public class BlockDependendBonusSequence : BonusSequence
{
    [Serializable]
    public class BonusToBlockMapElement
    {
        public int blockID;
        public string scheme;
        public GameObject[] prefabs;
    }

    public BonusToBlockMapElement[] bonusMap;

    override public GameObject GetNext(Vector3 position)
    {
        WorldBlock worldBlock = WorldEditor.Find().GetWorldBlockAtPoint(position);
        int id = worldBlock.indexInWorld;

        Block block = WorldEditor.Find().GetBlockInPoint(position);

        // Only the first entry that matches both the block index and the scheme name is used, so
        // later duplicates are ignored.
        BonusToBlockMapElement toUse = bonusMap.FirstOrDefault(
                                           e => { return e.blockID == id 
                                                && e.scheme == block.currentSchemeName; });

        if (toUse != null)
        {
            if (toUse.prefabs.Length == 0)
            {
                return null;
            }

            // Range(0, 1000) gives 0 to 999, taken modulo the prefab count. With 3 prefabs, a roll
            // of 998 picks index 2.
            return toUse.prefabs[UnityEngine.Random.Range(0, 1000) % toUse.prefabs.Length];
        }
        return null;
    }
}
