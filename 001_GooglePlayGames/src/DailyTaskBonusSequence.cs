/*
 * Offers, one at a time, the bonus for the first part of the timed daily task not yet completed;
 * once no part is open it returns null and raises onFinish.
 */
using UnityEngine;
using System;

public class DailyTaskBonusSequence : BonusSequence
{
    public DailyTaskTimedController controller;

    public GameObject[] bonusesToPick;

    private bool isFinished
    {
        get
        {
            return currentBonusIndex >= bonusesToPick.Length;
        }
    }

    private GameObject currentBonus
    {
        get
        {
            if (isFinished)
            {
                return null;
            }

            // Moves currentBonusIndex to the first open part; parts [true, false, false] give
            // index 1 and bonusesToPick[1].
            for (int i = 0; i < controller.completedParts.Length; i++)
            {
                if (controller.completedParts[i] == false)
                {
                    currentBonusIndex = i;
                    break;
                }
            }

            // If no open part was found the index is unchanged and its part is done, so null comes
            // back.
            return controller.completedParts[currentBonusIndex] ? null : bonusesToPick[currentBonusIndex];
        }
    }

    public int currentBonusIndex = 0;

    public event Action<DailyTaskBonusSequence> onFinish = delegate { };

    public override GameObject GetNext(Vector3 position)
    {
        GameObject bonus = currentBonus;
        // With every part taken the sequence is finished.
        if (!bonus)
        {
            onFinish(this);
        }
        return bonus;
    }

    public void Setup()
    {
        currentBonusIndex = 0;
    }
}
