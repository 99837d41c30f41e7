using UnityEngine;

/// <summary>
/// Multiplies the distance multiplier, e.g. 3 with multiplier 2 gives 6, then restores it.
/// </summary>
public class MultiplierDistanceBuff : Buff
{

    public int multiplier = 2;
    private int multiplierOriginal = 1;
    public override void Apply(Hero hero)
    {

        // Saved only on first apply so a repeat pickup does not stack or lose the original; one
        // during cooldown is ignored.
        if (!isApplied && !isOnCooldown)
        {
            multiplierOriginal = PlayerStatistics.distanceMultiplier;
            PlayerStatistics.distanceMultiplier = multiplierOriginal * multiplier;
        }



        base.Apply(hero);

    }

    public override void Remove()
    {
        base.Remove();
        PlayerStatistics.distanceMultiplier = multiplierOriginal;
    }

}
