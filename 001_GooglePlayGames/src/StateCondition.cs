/*
 * Holds while the hero's active state is named stateName.
 */
using UnityEngine;

public class StateCondition : TaskCondition 
{
	public string stateName;

	public override bool IsSaisfied ()
	{
        var stateController = Finder.Find<HeroStateController>();

		return stateController.GetActiveState().name == stateName;
	}
}
