/*
 * Base requirement that is always satisfied; text holds the wording returned by
 * Task.GetRequirement.
 */
using UnityEngine;

public class TaskRequirement : MonoBehaviour
{
	public string text;

	public virtual bool IsSatisfied ()
	{
		return true;
	}

}
