/*
 * Starts the ramp jump, first handing the ramp's curve to its RampCurvedJump so that InitState
 * sees it.
 */
using UnityEngine;

public class RampJumpHelper : MonoBehaviour
{
    public HeroStateController controller;
    public HeroState state; //jump

    public static RampJumpHelper Find()
    {
       return Finder.Find<RampJumpHelper>();
    }

    public void Jump(RampCurvedMovement curve)
    {
        state.GetComponent<RampCurvedJump>().curveMove = curve;
        controller.SetState(state);
    }
}
