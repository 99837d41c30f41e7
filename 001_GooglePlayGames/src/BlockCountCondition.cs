/*
 * Counts block-change notifications and reports the bonus condition as met on every
 * countToSpawn-th count. The count returns to zero when the hero dies or is reset.
 */
using UnityEngine;

public class BlockCountCondition : BonusCondition 
{
    public int countToSpawn = 2;

    private int blockCount = 0;

    private Hero hero;

    void Start()
    {
        if (!hero)
        {
            hero = Hero.Find();
            hero.onDead += (Hero a) => { blockCount = 0; };
            hero.onReset += (Hero a) => { blockCount = 0; };
        }

        Finder.Find<BlockEventDispatcher>().onBlockChange += HandleonBlockChange;
    }

    void HandleonBlockChange()
    {
        blockCount ++;
    }

    override public bool IsSatisfied(Vector3 position)
    {
        // countToSpawn must be nonzero, because int modulo by zero throws. With 2, counts 0, 2 and
        // 4 pass, and 1 and 3 do not.
        return blockCount % countToSpawn == 0;
    }
}
