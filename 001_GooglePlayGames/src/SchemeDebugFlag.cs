/*
 * During each mission, logs each block the hero enters and writes the log to a text file under
 * Assets/TextFiles/MissionsChecker named after the mission. Mission start takes the mission's
 * block sequence and resets the log. FixedUpdate samples the hero's block every 101 steps and, on
 * a change, appends its index, entry point, scheme name and whether the sequence lists it, then
 * rewrites the file, as mission finish also does.
 */
using System.Linq;
using UnityEngine;
using System.Linq.Expressions;
using System.IO;

public class SchemeDebugFlag : MonoBehaviour
{
    BlockIdDependendSequence sequence;

    string blockList;
    string missionName;

    int previousBlock;
    int counter;

    void Start()
    {
        MissionManager.Find().onMissionStart += HandleOnMissionStart;
        MissionManager.Find().onMissionFinish += HandleOnMissionFinish;
    }

    void HandleOnMissionStart(MissionManager obj)
    {
        sequence = obj.activeMission.GetComponent<BlockIdDependendSequence>();
        missionName = obj.activeMission.name;
        print(missionName);
        blockList = string.Empty;
        // The first sample is logged unless its block index is 600.
        previousBlock = 600;
        counter = 0;
    }

    void HandleOnMissionFinish(MissionManager obj)
    {
        SaveData();
    }

    void FixedUpdate()
    {
        // Idle until a mission has started.
        if (sequence != null)
        {
            counter++;
            if (counter > 100)
            {
                counter = 0;

                var blockID = WorldEditor.Find().GetWorldBlockAtPoint(Hero.Find().position).indexInWorld;
                // True when the sequence has an entry with this block index and the block's
                // current scheme name.
                var hasBlock = sequence.blocks.Any(e => e.blockId == blockID && e.schemeName == Hero.Find().movementState.block.currentSchemeName);

                if (previousBlock != blockID)
                {
                    previousBlock = blockID;
                    blockList += blockID + "\t" +
                                 Hero.Find().movementState.block.entryPoint + "\t" +
                                 Hero.Find().movementState.block.currentSchemeName + "\t" +
                                 (hasBlock ? "true" : "false") + '\n';
                    print("Block: " + blockID + " enterpoint: " + Hero.Find().movementState.block.entryPoint);
                    SaveData();
                }
            }
        }
    }

    private void SaveData()
    {
        // StreamWriter overwrites the file, so each save writes the whole log so far.
        TextWriter tw = new StreamWriter("Assets/TextFiles/MissionsChecker/" + missionName + "_Check.txt");
        tw.WriteLine(blockList.ToString());
        tw.Close();
        print("data saved");
    }
}
