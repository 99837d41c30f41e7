/*
 * Returns the bonus object only when activated and the point lies in the world block whose index
 * equals blockId; otherwise returns null.
 */
using UnityEngine;

public class DailyMissionBonusSequence : BonusSequence
{
    public bool activated;

    public int blockId;
    public GameObject bonus;

    public override GameObject GetNext(Vector3 position)
    {
        if (WorldEditor.Find().GetWorldBlockAtPoint(position).indexInWorld == blockId && activated)
        {
            return bonus;
        }

        return null;
    }
}
