/*
 * While the boost is applied, it adds speed through SpeedCurve and keeps the hero shielded.
 * Applying needs Movement.canMove and the static enableBuff switch, and only a buff that is not
 * already applied sets anything up. Any hit ends the boost. Hitting an obstacle removes it with an
 * effect and runs the obstacle remover; hitting anything else triggers a move back.
 */
using UnityEngine;

public class BoostBuff : Buff
{
    public float additionalSpeed = 4;
    private Timer speedTimer;
    public static bool enableBuff = true;
    private float backTime = 2;
    private float back = 4;
    private Hero hero;
    public GameObject effect;

    public override void Apply(Hero hero)
    {
        
        if (Movement.canMove && enableBuff)
        {
            this.hero = hero;
            if (!isApplied)
            {

                base.Apply(hero);
                // This follows base.Apply, because that is where the duration timer is created.
                durationTimer.onUpdate += DurationTimerOnOnUpdate;
                SpeedCurve.additionalSpeed = additionalSpeed;
                hero.shielded = true;
           
                hero.onHitEx += HeroOnHit;
            }
        }
    }

    private void HeroOnHit(Hero hero, GameObject other, int deathType)
    {

        if (other && other.tag == "Obstacle")
        {
            other.SendMessageUpwards("RemoveNow", SendMessageOptions.DontRequireReceiver);

            GameObject appliedEffect = Instantiate(effect, hero.position, hero.rotation);
            appliedEffect.transform.parent = hero.view;

            Finder.Find<ObstacleRemover>().RemoveObstacles();
        }
        else if (other)
        {
            MoveBackProcessor.DoBack();
        }
        // The boost ends on every hit, whatever was struck.
        Remove();

    }

    private void DurationTimerOnOnUpdate(Timer timer)
    {
        // The speed and shield are set again on each timer update, so they hold for as long as the
        // buff runs.
        SpeedCurve.additionalSpeed = additionalSpeed;
        hero.shielded = true;


    }

    public override void Remove()
    {
        base.Remove();


        hero.onHitEx -= HeroOnHit;
        durationTimer.Remove();
        SpeedCurve.additionalSpeed = 0;


        durationTimer.onUpdate -= DurationTimerOnOnUpdate;
        hero.shielded = false;


        if (speedTimer)
        {
            speedTimer.Remove();

        }

    }
}
