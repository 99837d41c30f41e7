/*
 * Holds while the static ShieldBuff.selfRemove flag is false.
 */
using UnityEngine;

public class ShieldHitedCondition : TaskCondition 
{
	public override bool IsSaisfied ()
	{
		return !ShieldBuff.selfRemove;
	}
}
