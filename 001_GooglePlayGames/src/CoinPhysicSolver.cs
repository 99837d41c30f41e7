/*
 * Decides, for one coin and the hero's position, whether the coin is picked. When the static
 * magnet flag is set and the coin is attractable, it decides instead whether the coin is
 * attracted. The tests run per axis in the frame of the hero's current block. On each block change
 * or respawn, the block's up vector is split into two flat axes x and y, whose components lie
 * within EPSILON of zero, and a height axis h. RegisterEvents must run before SolveCoin, because
 * until then x, y and h are -1.
 */
using UnityEngine;

public class CoinPhysicSolver 
{
	public static bool magnet = false;
	private const float EPSILON = 0.1f;
	private const float NORMAL_DISTANCE = 0.5f;
	private const float MAGNET_DISTANCE = 5f;
	private const float MAGNET_UNDERGROUND = -1f;

	private Hero hero;

	private Vector3 currentBlockPos;
	private Vector3 currentBlockUp;

	int x = -1;
	int y = -1;
	int h = -1;

	public void RegisterEvents()
	{
		hero = Hero.Find();
		hero.movementState.onBlockChange += this.HandleHeroOnBlockChange;
        hero.onBorn += HandleHeroOnBorn;
		// The hero may already stand on his first block, placed before this solver existed.
		if (hero.movementState.block) HandleHeroOnBlockChange(hero.movementState, null, hero.movementState.block);
	}

    private void HandleHeroOnBorn(Hero obj)
    {
        x = y = -1;
        var up = hero.movementState.block.up;
        for (int i = 0; i < 3; i++)
        {
            // Example: up (0,1,0) gives x=0, y=2 and h=1.
            if (Mathf.Abs(up[i]) <= EPSILON)
            {
                if (x < 0) x = i;
                else y = i;
            }
            else
            {
                h = i;
            }
        }
        currentBlockPos = hero.movementState.block.position;
        currentBlockUp = hero.movementState.block.up;
    }

	void HandleHeroOnBlockChange(MovementState arg1, Block arg2, Block arg3)
	{
		// A null block keeps the last block's axes.
		if (arg3)
		{
			x = y = -1;
			var up = arg3.up;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(up[i]) <= EPSILON)
				{
					if (x < 0) x = i;
					else y = i;
				}
				else
				{
					h = i;
				}
			}
			currentBlockPos = arg3.position;
			currentBlockUp = arg3.up;
		}

	}

	public bool SolveCoin(CoinsSolver coin, Vector3 heroPos)
	{

		if (magnet && coin.attractable)
		{
			return SolveMagnet(coin.position, heroPos);
		}
		else
		{
			return SolveMainDistance(coin.position, heroPos);
		}
	}

	private bool SolveMainDistance(Vector3 coin, Vector3 heroPos)
	{
		var delta = heroPos - coin;
		// Both flat axes must be within half a unit. Example: a delta of (0.3, 1, 0.4) on an up-y
		// block passes on x and z, then goes on to the height test.
		bool picked = Mathf.Abs(delta[x]) < NORMAL_DISTANCE && Mathf.Abs(delta[y]) < NORMAL_DISTANCE;
		if (picked)
		{
			// Along the up axis, the allowed gap is the hero collider's height rather than
			// NORMAL_DISTANCE.
			picked &= Mathf.Abs(delta[h]) < hero.lineCollider.lineObjectData.height;
		}
        return picked;
	}

	private bool SolveMagnet(Vector3 coin, Vector3 heroPos)
	{
		var delta = heroPos - coin;
		bool attracted = Mathf.Abs(delta[x]) < MAGNET_DISTANCE && Mathf.Abs(delta[y]) < MAGNET_DISTANCE;
		// Coins lying more than one unit below the current block's plane, measured along its up
		// from its position, are not attracted.
		attracted &= Vector3.Dot(coin - currentBlockPos, currentBlockUp) >= MAGNET_UNDERGROUND;
		return attracted;
	}

}
