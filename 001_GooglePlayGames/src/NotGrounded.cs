/*
 * Holds while the LegCollider reports that it is not grounded.
 */
using UnityEngine;

public class NotGrounded : TaskCondition
{
	public override bool IsSaisfied()
	{
		var legCollider = Finder.Find<LegCollider>();

		return !legCollider.isGrounded;
	}
}
