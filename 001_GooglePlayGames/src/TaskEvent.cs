/*
 * Relays events to task while active, provided the condition is missing or holds.
 */
using UnityEngine;

public class TaskEvent : MonoBehaviour 
{
	public Task task;

	public TaskCondition condition;

	public void OnEvent()
	{
		if (gameObject.activeSelf)
		{
			if (condition && condition.IsSaisfied()|| !condition)
			task.DoEvent();
		}
	}
}
