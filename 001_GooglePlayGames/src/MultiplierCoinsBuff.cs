using UnityEngine;

/// <summary>
/// Multiplies the coin multiplier for the duration, e.g. 5 with multiplier 2 gives 10, and divides
/// it back out on removal.
/// </summary>
public class MultiplierCoinsBuff : Buff
{

    public int multiplier = 2;
    public override void Apply(Hero hero)
    {
        // Only a fresh apply multiplies; a repeat pickup restarts the timer, one during cooldown is ignored.
        if (!isApplied && !isOnCooldown)
        {
            PlayerStatistics.coinMultiplier *= multiplier;
        }

        base.Apply(hero);
    }

    public override void Remove()
    {
        base.Remove();

        // Only a running buff divides.
        if (isApplied)
        {
            PlayerStatistics.coinMultiplier /= multiplier;
        }
    }

}
