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
        // Saved before base.Apply on every call, so a repeat pickup while active saves the boosted
        // value.
        reservedScale = SpeedCurve.growScale;
        SpeedCurve.growScale = growScale;

        base.Apply(hero);

    }

    public override void Remove()
    {

        SpeedCurve.growScale = reservedScale;

        base.Remove();

    }
}
