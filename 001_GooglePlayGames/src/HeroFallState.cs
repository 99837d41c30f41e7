/*
 * Fall state that runs only the base HeroState entry logic.
 */
using UnityEngine;

public class HeroFallState : HeroState
{
	public override void InitState()
	{
		
		base.InitState();
	}
}
