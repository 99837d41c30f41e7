/*
 * Trades clovers for another life, at a price that rises with each use. A successful Use raises
 * USE_EVENT, allows movement, steps the price up, calls Resurect when the hero has a death reason,
 * then calls Born and applies the optional buff. A reset or onDead sets the price back to its
 * first step.
 */
using UnityEngine;

public class SaveMe : MonoBehaviour {

    public const string USE_EVENT = "SaveMe.Use";

    /// <summary>
    /// Price for each revival: the first costs 1, the third 4, and the fifth and any later one 9,
    /// since deathCount stops at the last index.
    /// </summary>
    public int[] saverCount = new int[]{ 1, 2, 4, 6, 9 };

    public ConsumableShopItem cloverItem;
    public int deathCount;
    public Buff saveMeBuff;

    Hero hero;

    float time;

    public int countHave
    {
        get
        {
            return cloverItem.count;
        }
    }

    public int countNeed
    {
        get
        {
            return saverCount[deathCount];
        }
    }

    // Use this for initialization
    void Start()
    {
        hero = Hero.Find();
        hero.onReset += hero => { deathCount = 0; };
        hero.onDead += hero => { deathCount = 0; };
    }

    public bool Use()
    {
        bool use = cloverItem.Use(countNeed);

        if (use)
        {
            EventDispatcher.CallEvent(USE_EVENT, this);
            Movement.canMove = true;
            deathCount++;
			if (deathCount >= saverCount.Length)
			{
				deathCount  = saverCount.Length - 1;
			}
				
            
            if (Hero.Find().deathReason)
            {
                hero.Resurect();
            }

            hero.Born();

            if (saveMeBuff)
            {
                saveMeBuff.Apply(hero);
            }
        }

        return use;
    }

    public int GetDif()
    {
        return Mathf.Abs(cloverItem.count - countNeed);
    }
}
