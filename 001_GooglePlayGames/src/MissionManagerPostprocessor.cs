/*
 * Overrides scheme choices near a mission's entry block. When the mission manager updates its
 * list, the available mission's entry block becomes the only override entry; with no mission, the
 * list is emptied. Process then looks at the world block at init's position. If an override entry
 * is within one index of it, each scheme's name and difficulty are replaced: on the exact block
 * with the entry's own values, and on a neighbouring block with the matching row from the
 * mission's BlockIdDependendSequence table. WorldBlockScheme is the serializable row type shared
 * with that table.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class WorldBlockScheme
{
    public int blockId;
    public BlockSide entryPoint;
    public string schemeName;
    public SchemeDifficulty difficulty;
    public string missionName;
}

public class MissionManagerPostprocessor : SchemePostprocessor
{
    public List<WorldBlockScheme> worldBlockInfo;

    void Awake()
    {
        MissionManager missionManager = Finder.Find<MissionManager>();

        // If no MissionManager exists, no updates arrive and the list keeps its serialized
        // contents.
        if (missionManager)
        {
            missionManager.onMissionListUpdated += HandleonMissionListUpdated;
        }
    }

    void HandleonMissionListUpdated (MissionManager obj)
    {
        BlockInfoFromMisssions(obj.available);
    }

    void BlockInfoFromMisssions(Mission mission)
    {
        // The list is replaced rather than appended to, so the overrides follow only the latest
        // available mission.
        worldBlockInfo.Clear();
        worldBlockInfo.AddRange(GetBlocksToOverride(mission));
    }

    private WorldBlockScheme[] GetBlocksToOverride(Mission mission)
    {
        if (mission)
        {
            List<WorldBlockScheme> blocks = new List<WorldBlockScheme>();
            blocks.Add(mission.entryBlock);

            return blocks.ToArray();
        }

        return new WorldBlockScheme[0];
    }

    override public SchemeInfo[] Process(SchemeInfo[] info, Block sender, Block init)
    {
        if (init)
        {
            foreach (SchemeInfo scheme in info)
            {
                // The lookup depends only on init, so it gives the same world block for every
                // scheme in the loop.
                WorldBlock worldBlock = Finder.Find<WorldEditor>().GetWorldBlockAtPoint(init.position);

                if (worldBlockInfo.Any(e => { return BlockInArea(e.blockId, worldBlock.indexInWorld); }))
                {                    
                    // When several entries are in range, the first one in list order wins.
                    WorldBlockScheme entry = worldBlockInfo.FirstOrDefault(e => { return BlockInArea(e.blockId, worldBlock.indexInWorld); });
                    
                    // A neighbouring block falls back to the mission table. If that has no row for
                    // this block, the scheme is left unchanged.
                    if (entry.blockId == worldBlock.indexInWorld)
                    {
                        scheme.name = entry.schemeName;
                        scheme.difficulty = entry.difficulty;
                    }
                    else
                    {
                        WorldBlockScheme sequenceEntry = GetInfoForBlock(entry.missionName, worldBlock.indexInWorld);
                        if (sequenceEntry != null)
                        {
                            scheme.name = sequenceEntry.schemeName;
                            scheme.difficulty = sequenceEntry.difficulty;
                        }
                    }
                }
            }
        }
        return info;
    }

    bool BlockInArea(int idTested, int id)
    {
        // Both the indices and their tens must differ by at most 1. For example, 24 and 25 pass,
        // 29 and 30 pass (tens 2 and 3), and 24 and 34 fail because the indices differ by 10.
        bool indicesAdjacent = Mathf.Abs(idTested - id) <= 1;
        bool tensAdjacent = Mathf.Abs(idTested / 10 - id / 10) <= 1;

        return indicesAdjacent && tensAdjacent;
    }

    /// <summary>
    /// Only the currently available mission is checked, and only if its identifier equals
    /// missionName; otherwise the result is null. That mission's object is expected to have a
    /// BlockIdDependendSequence, and the first row with the block id is returned, or null.
    /// </summary>
    private WorldBlockScheme GetInfoForBlock(string missionName, int worlID)
    {
        Mission mission = Finder.Find<MissionManager>().available;
        if (mission && mission.identifier == missionName)
        {
            BlockIdDependendSequence sequence = mission.GetComponent<BlockIdDependendSequence>();
            return sequence.blocks.FirstOrDefault(e => { return e.blockId == worlID; });
        }
        return null;
    }
}
