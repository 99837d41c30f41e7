using UnityEngine;

/// <summary>
/// Replaces the speed curve growth scale while active and restores it on removal.
/// </summary>
public class SpeedUp : Buff
{
    public float growScale = 10;

    private float reservedScale;
    public override void Apply(Hero hero)
    {
        // Saved and set on a fresh apply only; a repeat pickup restarts the timer, one during cooldown is ignored.
        if (!isApplied && !isOnCooldown)
        {
            reservedScale = SpeedCurve.growScale;
            SpeedCurve.growScale = growScale;
        }

        base.Apply(hero);

    }

    public override void Remove()
    {

        SpeedCurve.growScale = reservedScale;

        base.Remove();

    }
}
