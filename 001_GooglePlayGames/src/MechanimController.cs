/*
 * Drives the hero's Animator from game events and per-frame state. Start subscribes to hero hits,
 * to HeroState starts (crossfading to fall, roll, jump, death and idle clips and scheduling the
 * victory clip) and to the OnStartRun event. OnDestroy drops only the static HeroState
 * subscription. Update copies the active state, speed, lane shift and hit side into Animator
 * parameters every frame. The public static randomJump, randomRoll and hitSide values are shared
 * by all instances and read here.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class MechanimController : MonoBehaviour
{
    private static float hitDuration = 1f;
    public Hero hero;
    public Animator animator;
    public HeroStateController stateController;
    public static float randomJump;
    public static float randomRoll;

    public static float hitSide;
    private Timer victoryTimer;
    private bool started;

    private void Start()
    {
        hero.onBorn += HandleHeroonBorn;
        HeroState.onStarted += HandleStateOnStarted;
        // The hp window (0.2, 1) skips full-health hits. Layer 1 weight is raised to 1 for the
        // side-hit animation and dropped back to 0 by a timer after hitDuration seconds.
        hero.onHit += obj =>
        {
            if (hero.hp > 0.2f && hero.hp < 1.0f)
            {
                animator.SetTrigger("SideHit");
                animator.SetLayerWeight(1, 1f);
                Timer.Create(hitDuration, false).onTimeUp += t =>
                {
                    t.Remove();
                    animator.SetLayerWeight(1, 0f);
                };
            }
        };

        EventDispatcher.RegisterEvent("OnStartRun", this, OnStartRun);
    }

    private void OnDestroy()
    {
        HeroState.onStarted -= HandleStateOnStarted;
    }

   
  	private void OnStartRun(object sender)
	{
        // Cancels a pending victory crossfade so it cannot replace the idle crossfade of the new
        // run.
        if (victoryTimer)
        {
            victoryTimer.Remove();
        }
        animator.CrossFade("IDLE", 0.3f);

        started = true;
	}

    private void HandleStateOnStarted(HeroState state)
    {
        //hero is winning, mission completed
        if (state.name == "MissionFinished")
        {
            // The victory clip starts 0.3 s later. The timer is kept so OnStartRun can cancel it.
            victoryTimer = Timer.Create(0.3f, false);
            victoryTimer.onTimeUp += HandleVictoryTimerTimeUp;
        }

        if (state.name == "Fall")
        {
            randomJump = 0;
            animator.CrossFade("Jump_fall", .5f);
        }
        if (state.name == "Roll")
        {
            randomJump = 0;
            animator.SetFloat("RandomRoll", randomRoll);
            animator.CrossFade("Roll_new", 0.3f);
        }
        // randomJump picks the jump variant: -1 for SheepJump, -2 for FaceJump, otherwise a random
        // 0–2. A plain Jump rerolls only when the stored value is non-negative, so a -1 or -2
        // carries over until a Fall or Roll resets it to 0.
        if (state.name == "Jump" || state.name == "SheepJump" || state.name == "FaceJump")
        {
            if (state.name == "SheepJump")
                randomJump = -1;
            else
            if (state.name == "FaceJump")
                randomJump = -2;
            else
                if (randomJump >= 0)
                    randomJump = (UnityEngine.Random.Range(0, 1000)) % 3;

            animator.SetFloat("RandomJump", randomJump);
            animator.CrossFade("JumpUp", .3f); 
        }
        if (state.name == "Death")
        {
            animator.SetInteger("DeathID", HeroDeathState.type);
            // Inside this branch the name is "Death", so Alive is set to false before the instant
            // crossfade to EntryPoint.
            bool alive = state.name != "Death" && state.name != "DeathTutorial";
            animator.SetBool("Alive", alive);

            animator.CrossFade("EntryPoint", 0);
        }
        if (state.name == "Idle")
            animator.CrossFade("Initial", 0);
    }

    private void HandleHeroonBorn(Hero obj)
    {
    
    }


    private void HandleVictoryTimerTimeUp(Timer obj)
    {
        obj.Remove();
        animator.CrossFade("Victory", 0);
    }

    void Update()
    {
        HeroState state = stateController.GetActiveState();

        // Alive is false in both death states, and TutorialDeath tells the tutorial one apart.
        bool alive = state.name != "Death" && state.name != "DeathTutorial";
		
        animator.SetBool("Alive", alive);
        animator.SetBool("TutorialDeath", state.name == "DeathTutorial");

		
        animator.SetBool("IDLE", state is HeroIdleState);
        animator.SetBool("Run", state is HeroRun);
        animator.SetBool("JumpUp", state is HeroJumpState || state is HighJump);
        animator.SetBool("Roll", state is HeroRollState);
        animator.SetBool("JumpFall", state is HeroFallState || state is HeroFallBeforeRoll);

        animator.SetFloat("Speed", Hero.Find().movementState.speed);

        animator.SetInteger("Shift", Movement.moveSign);

        animator.SetBool("CanMove", HeroIdleState.canMove);

        animator.SetFloat("HitSide", hitSide);
	}

    /// <summary>
    /// Sets a bool parameter true, then a timer clears it after time seconds. Overlapping calls for
    /// the same name each schedule their own reset, so the earliest timer clears it.
    /// </summary>
    public void ForceState(string name, float time = 0.1f)
    {
        animator.SetBool(name, true);
        Timer.Create(time, false).onTimeUp += obj =>
        {
            obj.Remove();
            animator.SetBool(name, false);
        };
    }
}
