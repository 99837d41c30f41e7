/*
 * A timed buff. Applying it shows an optional overhead icon, starts a duration timer and registers
 * it with the bonus bar. Removing it starts a cooldown, and when the cooldown runs out, everything
 * is cleaned up and unregistered. The timers pause while the hero is dead or in the FaceJump state
 * and are tied to the hero's die, born, dead and reset events. isApplied and isOnCooldown only
 * test whether each timer reference is set, so nulling them in CleanupTimers returns the buff to
 * idle. Subclasses override Apply and Remove and call the base to keep this cycle.
 */
using UnityEngine;


public class Buff : MonoBehaviour
{
    public float duration = 10f;
    public float cooldown = 10f;
    public float overheadIconDuration = 2f;

    public int count = -1;
    public bool overridable = true;

    public GameObject overheadIcon;
    private GameObject overheadIconInstance;

    public Texture progressBarIcon;

    public bool indicator = true;

    protected Timer durationTimer;
    public float progress;

    /// <summary>
    /// This holds from SetupTimers until CleanupTimers nulls the reference. Remove alone does not
    /// clear it.
    /// </summary>
    public bool isApplied
    {
        get { return durationTimer; }
    }

    protected Timer cooldownTimer;
    public float cooldownStatus;
    private Timer overheadIconTimer;

    public bool isOnCooldown
    {
        get { return cooldownTimer; }
    }

    public const string ON_APPLY = "BUFF_APPLY";
    public const string ON_REMOVE = "BUFF_REMOVE";

    public virtual void Apply(Hero hero)
    {

        // ITEM_PICKED is raised on every call, even when nothing else happens.
        EventDispatcher.CallEvent("ITEM_PICKED", this);


        // A repeat pickup of an applied, overridable buff only restarts its duration. A pickup
        // during cooldown, or of an applied buff that is not overridable, does nothing more.
        if (isApplied && overridable) { Reset(); }
        else if (!isOnCooldown && !isApplied)
        {
            SetupVisuals(hero);
            SetupTimers();
            if (indicator) { BonusBarController.Find().RegisterBuff(this); }
            EventDispatcher.CallEvent(ON_APPLY, this);
        }

    }

    void Reset()
    {
        // This sets the remaining time back to the full duration: a 10 s buff with 3 s left gets
        // 10 s again.
        if (durationTimer) durationTimer.SetTime(duration);
    }

    /// <summary>
    /// On respawn, each existing timer gets a one-shot handler that unpauses it at the first update
    /// where Movement.canMove is true and then unsubscribes itself.
    /// </summary>
    void OnOnBorn(Hero hero)
    {
        if (durationTimer) durationTimer.onUpdate += DurationTimerOnOnUpdate;
        if (cooldownTimer) cooldownTimer.onUpdate += CooldownTimerOnOnUpdate;
    }

    void DurationTimerOnOnUpdate(Timer timer)
    {

        if (Movement.canMove)
        {
            durationTimer.onUpdate -= DurationTimerOnOnUpdate;
            durationTimer.isPaused = false;
        }
    }

    void CooldownTimerOnOnUpdate(Timer timer)
    {

        if (Movement.canMove)
        {
            cooldownTimer.onUpdate -= CooldownTimerOnOnUpdate;
            cooldownTimer.isPaused = false;
        }
    }

    /// <summary>
    /// Death pauses both timers, and OnOnBorn arranges for them to resume.
    /// </summary>
    private void OnOnDie(Hero hero, int i)
    {
        if (durationTimer) durationTimer.isPaused = true;
        if (cooldownTimer) cooldownTimer.isPaused = true;
    }

    void OnOnReset(Hero hero)
    {
        // An applied buff that is not cooling down is removed first, which starts its cooldown.
        // Cleanup then drops all timers, so the buff ends idle either way.
        if (isApplied || isOnCooldown)
        {
            if (!isOnCooldown) Remove();

            Cleanup();
        }
    }

    void SetupVisuals(Hero hero)
    {
        if (overheadIcon)
        {
            overheadIconInstance = SceneResources.Pop(overheadIcon, hero.view.position, hero.rotation);
            overheadIconInstance.SetActive(true);
            overheadIconInstance.transform.parent = hero.view;
        }
    }

    /// <summary>
    /// Without a positive duration, the buff is cleaned up at once and never counts as applied.
    /// </summary>
    void SetupTimers()
    {
        if (duration > 0)
        {
            // The icon lasts overheadIconDuration, independent of the buff's own duration.
            overheadIconTimer = Timer.Create(overheadIconDuration);
            overheadIconTimer.onTimeUp += (self) =>
            {
                CleanupVisuals();
            };

            durationTimer = Timer.Create(duration);

            durationTimer.onUpdate += obj =>
            {
                // Timer stands still while the hero is in the "FaceJump" state or dead.
                durationTimer.isPaused = Finder.Find<HeroStateController>().GetActiveState().name == "FaceJump" || !Hero.Find().alive;

                // progress falls as the timer's rate rises: a rate of 0.25 gives 0.75.
                progress = 1 - obj.rate;
            };
            durationTimer.onTimeUp += self =>
            {
                self.Remove();
                Remove();
            };
            // These handlers are unsubscribed again only in CleanupTimers.
            Hero.Find().onDie += OnOnDie;
            Hero.Find().onBorn += OnOnBorn;
            Hero.Find().onDead += OnHeroDead;
            Hero.Find().onReset += OnOnReset;
        }
        else
        {
            Cleanup();
        }
    }

    void OnHeroDead(Hero hero)
    {
        // As at a reset, one already cooling down is only cleaned up.
        if (!isOnCooldown) Remove();
        Cleanup();
    }



    /// <summary>
    /// Without a positive cooldown, the buff cleans up at once; otherwise Cleanup runs when the
    /// cooldown ends.
    /// </summary>
    public void StartCooldown()
    {
        if (cooldown > 0)
        {
            cooldownTimer = Timer.Create(cooldown);
            cooldownTimer.onTimeUp += timer =>
            {
                timer.Remove();
                Cleanup();
            };

            // cooldownStatus follows the cooldown timer's rate on every tick.
            cooldownTimer.OnTick += (timer, f) => cooldownStatus = timer.rate;

            cooldownTimer.onUpdate += delegate(Timer obj)
            {

                obj.isPaused = Finder.Find<HeroStateController>().GetActiveState().name == "FaceJump" || !Hero.Find().alive;
            };

        }
        else
        {
            Cleanup();
        }
    }

    void Cleanup()
    {
        CleanupVisuals();
        CleanupTimers();

        BonusBarController.Find().UnregisterBuff(this);
    }

    /// <summary>
    /// This only starts the cooldown and raises BUFF_REMOVE. The duration timer reference stays set
    /// until CleanupTimers, so a subclass that checks isApplied after base.Remove still sees it
    /// set.
    /// </summary>
    public virtual void Remove()
    {
        StartCooldown();

        EventDispatcher.CallEvent(ON_REMOVE, this);
    }

    void CleanupVisuals()
    {
        if (overheadIconInstance)
        {
            overheadIconInstance.transform.parent = null;
            overheadIconInstance.SetActive(false);
            SceneResources.Push(overheadIconInstance);
        }
        overheadIconInstance = null;

        if (overheadIconTimer)
        {
            overheadIconTimer.Remove();
        }
        overheadIconTimer = null;
    }

    /// <summary>
    /// Removing both timers and unsubscribing from all four hero events returns the buff to idle:
    /// nulling the references makes isApplied and isOnCooldown false.
    /// </summary>
    void CleanupTimers()
    {
        if (durationTimer) durationTimer.Remove();
        if (cooldownTimer) cooldownTimer.Remove();



        Hero.Find().onDie -= OnOnDie;
        Hero.Find().onBorn -= OnOnBorn;

        Hero.Find().onReset -= OnOnReset;
        Hero.Find().onDead -= OnHeroDead;

        durationTimer = null;
        cooldownTimer = null;
    }
}
