/*
 * Holds while the hero's movement state is on lane line, which defaults to 1.
 */
using UnityEngine;

public class LineCondition : TaskCondition 
{
	public int line = 1;   

	public override bool IsSaisfied()
	{
		return Hero.Find().movementState.line == line;
	}
}
