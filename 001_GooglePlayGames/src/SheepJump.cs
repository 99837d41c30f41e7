/*
 * Lets other code put the hero into the sheep jump state through its controller.
 */
using UnityEngine;

public class SheepJump : MonoBehaviour
{
    public HeroStateController controller;
    public HeroState state; //jump

    public static SheepJump Find()
    {
        return Finder.Find<SheepJump>();
    }

    public void Jump()
    {
        controller.SetState(state);
    }
}
