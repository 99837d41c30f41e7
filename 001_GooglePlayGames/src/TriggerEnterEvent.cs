/*
 * Forwards "TASK_TRIGER_ENTER" dispatches to OnEvent when the sending TaskEventTrigger's
 * triggerTag equals triggerTag.
 */
using UnityEngine;

public class TriggerEnterEvent : TaskEvent {

	public string triggerTag = string.Empty;
	// Use this for initialization
	void Start () 
	{
		EventDispatcher.RegisterEvent("TASK_TRIGER_ENTER",this,HandleTaskEventTriggeronEnter);
	}

	void HandleTaskEventTriggeronEnter (object obj)
	{
		if ((obj as TaskEventTrigger).triggerTag == triggerTag)
		{
			OnEvent();
		}

	}
}
