/*
 * Asks the bonus scenario which bonus belongs at this spawner's position and spawns it through the
 * point spawner. Nothing spawns when there is no scenario or no bonus.
 */
using UnityEngine;

public class BonusSpawnerDelegate : PointSpawnerDelegate
{

    private BonusScenario scenario
    {
        get
        {
            return BonusScenario.Find();
        }
    }

    public override void Spawn()
    {
        if (scenario)
        {
            GameObject nextBonus = scenario.GetNextBonus(position);
            prefab = nextBonus ? nextBonus.GetComponent<SchemeObject>() : null;

            if (prefab)
            {

                base.Spawn();
            }
        }
    }
}
