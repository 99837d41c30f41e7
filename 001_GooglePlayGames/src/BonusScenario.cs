/*
 * Keeps bonus sequences in ascending priority order and asks them, highest priority first, for the
 * next bonus prefab at a position. BonusCondition is the base test that subclasses override; by
 * default it always passes.
 */
using UnityEngine;
using System.Collections.Generic;

public class BonusCondition : MonoBehaviour
{
    public virtual bool IsSatisfied(Vector3 position)
    {
        return true;
    }
}

public class BonusScenario : MonoBehaviour
{
    public List<BonusSequence> bonusSequences = new List<BonusSequence>();
    
    /// <summary>
    /// Since the list stays sorted ascending, the last element is the highest-priority sequence.
    /// Returns null when the list is empty.
    /// </summary>
    public BonusSequence activeSequence
    {
        get
        {
            if (bonusSequences.Count == 0)
            {
                return null;
            }

            return bonusSequences[bonusSequences.Count - 1];
        }
    }

    public static BonusScenario Find()
    {
        return Finder.Find<BonusScenario>();
    }

    int SequenceComparator(BonusSequence sequenceA, BonusSequence sequenceB)
    {
        if (sequenceA == null || sequenceB == null)
        {
            // A null sequence compares equal to everything.
            return 0;
        }

        return sequenceA.priority - sequenceB.priority;
    }

    public void AddSequence(BonusSequence newSequence)
    {
        bonusSequences.Add(newSequence);
        // The list is re-sorted after each add so the last element stays highest. List.Sort is
        // unstable, so sequences with equal priority may swap places.
        bonusSequences.Sort(SequenceComparator);
    }

    public void RemoveSequence(BonusSequence sequence)
    {
        // Removing an item keeps the order, so no re-sort is needed.
        bonusSequences.Remove(sequence);
    }

    public GameObject GetNextBonus(Vector3 position)
    {
        GameObject result = null;

        // Stops at the first sequence that returns a prefab or has interrupt set. For example,
        // with priorities 1 and 5, if the 5 sequence interrupts and returns null, the result is
        // null and priority 1 is never asked.
        for (int t = bonusSequences.Count - 1; t >= 0; t--)
        {
            result = bonusSequences[t].GetNext(position);
            if (bonusSequences[t].interrupt || result)
            {
                break;
            }
        }
       
        return result;
    }
}
