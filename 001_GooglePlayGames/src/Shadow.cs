/*
 * Hides the shadow when the hero enters a jump, fall or death state. It shows the shadow again on
 * run or roll, placed MAX_SHADOW_HEIGHT above the hero view's local position. It unsubscribes from
 * the static event on destroy.
 */
using UnityEngine;

public class Shadow : MonoBehaviour
{
    static readonly float MAX_SHADOW_HEIGHT = 0.1f;

    void Start()
    {
        HeroState.onStarted += HandleHeroStateonStarted;
    }

    void OnDestroy()
    {
        HeroState.onStarted -= HandleHeroStateonStarted;
    }

    void HandleHeroStateonStarted(HeroState obj)
    {
        if (obj is HeroJumpState || obj is HighJump || obj is HeroFaceJumpState || obj is HeroFallState || obj is HeroDeathState)
        {
            renderer.enabled = false;
        }
        if (obj is HeroRun || obj is HeroRollState)
        {
            renderer.enabled = true;
            transform.localPosition = Hero.Find().view.localPosition + Vector3.up * MAX_SHADOW_HEIGHT;
        }
    }
}
