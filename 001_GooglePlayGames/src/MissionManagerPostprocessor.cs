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

/// <summary>
/// Replaces scheme names and difficulties near the available mission's entry block with the
/// mission's own layouts.
/// </summary>
public class MissionManagerPostprocessor : SchemePostprocessor
{
    public List<WorldBlockScheme> worldBlockInfo;

    void Awake()
    {
        MissionManager missionManager = Finder.Find<MissionManager>();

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
        // Only the currently available mission's entry block is kept, replacing the earlier data.
        worldBlockInfo.Clear();
        worldBlockInfo.AddRange(GetBlocksToOverride(mission));
    }

    private WorldBlockScheme[] GetBlocksToOverride(Mission mission)
    {
        if (mission)
        {
            List<WorldBlockScheme> a = new List<WorldBlockScheme>();
            a.Add(mission.entryBlock);

            return a.ToArray();
        }

        return new WorldBlockScheme[0];
    }

    override public SchemeInfo[] Process(SchemeInfo[] info, Block sender, Block init)
    {
        // Without an init block the schemes are returned unchanged.
        if (init)
        {
            foreach (SchemeInfo t in info)
            {
                WorldEditor editor = Finder.Find<WorldEditor>();
                WorldBlock worldBlock = editor.GetWorldBlockAtPoint(init.position);

                // Applies when some entry lies within one index of this world block.
                if (worldBlockInfo.Any(e => { return BlockInArea(e.blockId, worldBlock.indexInWorld); }))
                {                    
                    WorldBlockScheme b = worldBlockInfo.FirstOrDefault(e => { return BlockInArea(e.blockId, worldBlock.indexInWorld); });
                    
                    // An exact match uses the entry itself; a neighbour looks up its own row in
                    // the mission's sequence.
                    if (b.blockId == worldBlock.indexInWorld)
                    {
                        t.name = b.schemeName;
                        t.difficulty = b.difficulty;
                    }
                    else
                    {
                        WorldBlockScheme c = GetInfoForBlock(b.missionName, worldBlock.indexInWorld);
                        if (c != null)
                        {
                            t.name = c.schemeName;
                            t.difficulty = c.difficulty;
                        }
                    }
                }
            }
        }
        return info;
    }

    bool BlockInArea(int idTested, int id)
    {
        // Indices that differ by at most one count as one area, e.g. 14 lies in the area of 13 and
        // 15.
        bool first = Mathf.Abs(idTested - id) <= 1;
        bool second = Mathf.Abs(idTested / 10 - id / 10) <= 1;

        return first && second;
    }

    private WorldBlockScheme GetInfoForBlock(string mission, int worlID)
    {
        Mission info = Finder.Find<MissionManager>().available;
        if (info && info.identifier == mission)
        {
            BlockIdDependendSequence s = info.GetComponent<BlockIdDependendSequence>();
            // Null when the mission's table has no row for this index, and then the scheme is left
            // unchanged.
            WorldBlockScheme d = s.blocks.FirstOrDefault(e => { return e.blockId == worlID; });

            return d;
        }
        return null;
    }
}
