/*
 * A shield buff. A fresh apply spawns the shield effect under the hero's view and marks the hero
 * shielded, and the duration timer re-marks it on each update. Any hit ends the buff. Hitting an
 * obstacle removes it with a sound, an effect and the obstacle remover; hitting anything else
 * triggers a move back. selfRemove is false from apply until the next hit.
 */
using UnityEngine;


public class ShieldBuff : Buff
{
    

    public GameObject shieldEffect;
    public GameObject effect;
    GameObject shieldInstance;
    public static bool selfRemove = true;

    public float backTime = 2;
    public float back = 4;

    public SoundClipWrap shieldRemoved;

    public override void Apply(Hero hero)
    {
		// This is read before base.Apply, because that call creates the timer and makes isApplied
		// true.
		bool wasApplied = isApplied;
		selfRemove = false;
        base.Apply(hero);

		// Only the apply that sets up the timer shields; a repeat pickup or one during cooldown adds nothing.
		if(!wasApplied && isApplied){

        durationTimer.onUpdate += DurationTimerOnOnUpdate;
        Hero.Find().shielded = true;

        shieldInstance = Instantiate(shieldEffect, hero.view.position, hero.view.rotation);
        shieldInstance.transform.parent = hero.view;

        Hero.Find().onHitEx += HeroOnHit;
    }
    }

    private void HeroOnHit(Hero hero, GameObject other, int deathType)
    {
		// Set before Remove, so the flag already reads true while removal runs.
		selfRemove = true;

        if (other && other.tag == "Obstacle")
        {
			if(shieldRemoved)
				shieldRemoved.Play(1);

            other.SendMessageUpwards("RemoveNow",SendMessageOptions.DontRequireReceiver);

            GameObject appliedEffect = Instantiate(effect, hero.position, hero.rotation);
            appliedEffect.transform.parent = hero.view;

            Finder.Find<ObstacleRemover>().RemoveObstacles();
        }
        else if (other)
        {
            MoveBackProcessor.DoBack();
        }
        Remove();
    }

    void DurationTimerOnOnUpdate(Timer timer)
    {
        Hero.Find().shielded = true;
    }

    public override void Remove()
    {

        // The shield state is undone before base.Remove starts the cooldown.
        durationTimer.onUpdate -= DurationTimerOnOnUpdate;


        Destroy(shieldInstance);
        Hero.Find().shielded = false;
        Hero.Find().onHitEx -= HeroOnHit;

        base.Remove();
    }

}
