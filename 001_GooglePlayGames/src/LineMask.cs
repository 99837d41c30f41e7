/*
 * Restricts lines over a stretch of road through the shared LineMaskedMovementHelper.mask. While
 * enabled and the hero is on this road, each physics tick writes mask inside the distance range
 * and 7 outside it. Hero death resets the shared mask to 7 and disables the component.
 */
using UnityEngine;

public class LineMask : BlockObject
{
    public Road road;

    public float startDistance;
    public float endDistance;
    public bool showGizmos;
    public int mask = 7;
    public float step = 0.1f;

    void Start()
    {
        // The handler resets the shared value so the restriction does not outlive the hero's
        // death.
        Hero.Find().onDead += (a) =>
        {
            LineMaskedMovementHelper.mask = 7;
            enabled = false;
        };

    }

    public override void Init(Block block)
    {
        base.Init(block);
        // Enables on init as well as on block enter, while the base class only enables on enter.
        enabled = true;
    }

    public override void OnBlockLeave(Block block)
    {
        enabled = false;
        base.OnBlockLeave(block);
    }

    void FixedUpdate()
    {
        // Off this road the shared mask is left untouched, so a LineMask on the hero's current
        // road keeps control.
        if(IsCurrentRoad())
        {
            if(IsMaskAvailable())
            {
                LineMaskedMovementHelper.mask = mask;
            }
            else
            {
                LineMaskedMovementHelper.mask = 7;
            }
        }
    }

    private bool IsMaskAvailable()
    {
        var hero = Hero.Find();
        var movement = hero.movement;

        return hero.road == road && movement.absoluteDistance.InRange(startDistance, endDistance);
    }

    private bool IsCurrentRoad()
    {
        var hero = Hero.Find();
        return hero.road == this.road;
    }

    void OnDrawGizmos()
    {
        if (!road || !showGizmos) return;

        for(int i = 0; i < 3; ++i)
        {
            if ((mask & (1 << i)) == 0)
            {
                Gizmos.color = Color.red;
                float j = startDistance;
                // Samples every step units from startDistance through endDistance. step must be
                // positive or the loop never ends.
                for (; j <= endDistance; j += step)
                {
                    Gizmos.DrawSphere(road.GetPointByDistance(j, i), 0.1f);
                }
            }
        }
    }
}
