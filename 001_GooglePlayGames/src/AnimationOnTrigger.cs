/*
 * Plays its animations once, on the first trigger entry after each enable; enabling rewinds them
 * and clears the used flag.
 */
using UnityEngine;

public class AnimationOnTrigger : TriggerListener
{
    public Animation[] animations;

    public bool used;

    public  override void OnEnter(Trigger hittingTrigger, GameObject objectHit)
    {
        if (used)
        {
            return;
        }
        
        used = true;

        foreach (var animation in animations)
        {
            animation.Play();
        }
    }

    void OnEnable()
    {
        used = false;
        // Play, Sample and Stop pose each animation at its first frame and leave it halted.
        foreach (var animation in animations)
        {
            animation.Play();
            animation.Sample();
            animation.Stop();
        }
    }
}
