using UnityEngine;

/// <summary>
/// Replaces the coin multiplier for the duration and restores the saved value on removal.
/// </summary>
public class MultiplierCoinsBuff : Buff
{

    public int multiplier = 2;
    private int multiplierOriginal = 1;
    public override void Apply(Hero hero)
    {
        base.Apply(hero);

        // Saved on every Apply; a repeat pickup while active saves the boosted value, which Remove
        // then restores.
        multiplierOriginal = PlayerStatistics.coinMultiplier;
        PlayerStatistics.coinMultiplier = multiplier;

    }

    public override void Remove()
    {
        base.Remove();

        PlayerStatistics.coinMultiplier = multiplierOriginal;
    }

}
