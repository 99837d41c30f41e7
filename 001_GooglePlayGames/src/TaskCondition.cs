/*
 * Base for task conditions. By default it is always satisfied, and subclasses override IsSaisfied
 * with their own test.
 */
using UnityEngine;

public class TaskCondition : MonoBehaviour 
{
	public virtual bool IsSaisfied()
	{
		return true;
	}
}
