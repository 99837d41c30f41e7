/*
 * Supplies scheme choices keyed by world block index, from a table that editor context-menu
 * commands load from or save to tab-separated text. GetNext returns one SchemeInfo per table row
 * whose blockId equals the index of the world block at init's position. Rows come back in table
 * order, and the array is empty when none match. The same rows are read by
 * MissionManagerPostprocessor when it resolves blocks next to a mission's entry block.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;

public class BlockIdDependendSequence : SchemeSequence 
{
    public WorldBlockScheme[] blocks;
    public SchemeDifficulty defaultDifficulty;
    public TextAsset data;

    public override SchemeInfo[] GetNext(Block sender, Block init)
    {
        WorldBlock worldBlock = Finder.Find<WorldEditor>().GetWorldBlockAtPoint(init.position);
        List<SchemeInfo> result = new List<SchemeInfo>();

        // Where is lazy, so Count and the foreach below each run through the whole table.
        System.Collections.Generic.IEnumerable<WorldBlockScheme> info = blocks.Where(e => { return e.blockId == worldBlock.indexInWorld; });

        if (info.Count() > 0)
        {
            result.Clear();

            foreach (WorldBlockScheme t in info)
            {
                result.Add(new SchemeInfo() { difficulty = t.difficulty, name = t.schemeName });
            }
        }

        return result.ToArray();
    }
    
    [ContextMenu("LoadData")]
    void GetDataFromFile()
    {
        if (data)
        {
            List<WorldBlockScheme> result = new List<WorldBlockScheme>();
            // Each line must split into exactly four tab-separated fields: block id, scheme name,
            // difficulty enum name and mission name. Any other line is skipped.
            string[] dataInRows = data.text.Split('\n');
            foreach (string t in dataInRows)
            {
                string[] buf = t.Split('\t');
                if (buf.Length == 4)
                {
                    WorldBlockScheme schemeInfo = new WorldBlockScheme();

                    // A non-numeric id or an unknown difficulty name throws here and stops the
                    // load.
                    schemeInfo.blockId = Convert.ToInt32(buf[0]);
                    schemeInfo.schemeName = buf[1];
                    schemeInfo.difficulty = (SchemeDifficulty)Enum.Parse(typeof(SchemeDifficulty), buf[2]);
                    schemeInfo.missionName = buf[3];

                    result.Add(schemeInfo);
                }
                // blocks is reassigned after each row, so after the loop it holds every row
                // parsed.
                blocks = result.ToArray();
            }
        }
    }

    [ContextMenu("SaveData")]
    void GetSchemeList()
    {
        // Writes, overwriting any earlier file, to a working-directory-relative path named after
        // this GameObject. Fields go in the same order LoadData reads; entryPoint is not written.
        TextWriter tw = new StreamWriter("Assets/TextFiles/MissionsData/" + gameObject.name + "_SchemeData.txt");
        foreach (WorldBlockScheme t in blocks)
        {
            tw.WriteLine(t.blockId + "\t" + t.schemeName + "\t" + t.difficulty + "\t" + t.missionName);
        }
        tw.Close();
    }
}
