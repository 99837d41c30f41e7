/*
 * Grants one life through the lives controller, without the base buff's timers, icon or events.
 */
using UnityEngine;

public class LifeGetBuff : Buff {

    public override void Apply(Hero hero)
    {
        LivesController.Find().GetLives(1);
    }

}
