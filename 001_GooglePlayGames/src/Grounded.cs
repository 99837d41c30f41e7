/*
 * Satisfied while the LegCollider found through Finder reports isGrounded.
 */
using UnityEngine;

public class Grounded : TaskCondition
{
	public override bool IsSaisfied()
	{
		return Finder.Find<LegCollider>().isGrounded;
	}
}
