/*
 * Takes over from a jump started near the end of the road, and handles running off that end.
 * Update measures the distance left on the road. While movement is on and another state is active,
 * it plays timeIn within slowDistance, and at 0.15 or less it calls DealDamage once with
 * FallFromEdge. A state named Jump that starts closer than minimumDistanceFromEdge is finished and
 * replaced by this one; timeIn is stopped and timeOut is played. Finishing or interrupting this
 * state switches movement off.
 */
using UnityEngine;

public class HeroFaceJumpState : HeroState {

    public float minimumDistanceFromEdge = 5;
    public float slowDistance = 10;

    public LegCollider legCollider;

    public float distanceFromEdge;
    public TimeCompressor timeIn;
    public TimeCompressor timeOut;

    /// <summary>
    /// Latch so the edge damage fires once per approach; it clears when the distance rises above
    /// 0.15 again.
    /// </summary>
    private bool dead;

    void Start()
    {
        HeroState.onStarted += HandleHeroStateonStarted;

        // Death and reset both stop a running timeIn and return the time scale to 1.
        Hero.Find().onDie += (a, b) => { if (timeIn) timeIn.Stop(); Time.timeScale = 1; };
        Hero.Find().onReset += (a) => { if (timeIn) timeIn.Stop(); Time.timeScale = 1; };
        // The first road was entered at the scene's setup, before the face jump listened; the hero enters it again.
        Hero.Find().road.Enter(Hero.Find().movement);

    }

    void OnDestroy()
    {
        HeroState.onStarted -= HandleHeroStateonStarted;
    }

    void HandleHeroStateonStarted(HeroState obj)
    {
        if (obj.name == "Jump" && distanceFromEdge < minimumDistanceFromEdge && movement.enabled)
        {
            obj.Finish();
            controller.SetState(this);

            if (timeIn)
                timeIn.Stop();
            if (timeOut)
                timeOut.Play();
        }
    }

    public override void Finish()
    {
        MechanimController.randomJump = 0;
        movement.enabled = false;
        base.Finish();
    }
    
    public override void InterruptState()
    {
        movement.enabled = false;
        base.InterruptState();
    }

    public override void UpdateState(float deltaTime)
    {
        base.UpdateState(deltaTime);
    }

    void Update()
    {
        distanceFromEdge = movement.road.GetLength() - movement.distance;

        if (movement.enabled && controller.GetActiveState() != this)
        {

            if (distanceFromEdge <= 0.15f && !dead)
            {
                dead = true;
                Hero.Find().shielded = false;
                Hero.Find().DealDamage((int)HeroDeathState.Types.FallFromEdge,100);
                
            }

            if (dead && distanceFromEdge > 0.15f)
            {
                dead = false;
            }

            if (timeIn && distanceFromEdge <= slowDistance && !timeIn.isPlaying && Movement.canMove)
            {
                timeIn.Play();
            }
        }
    }
}
