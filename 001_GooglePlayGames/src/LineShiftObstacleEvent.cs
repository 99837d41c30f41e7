/*
 * Forwards each "ON_SHIFT" dispatch to OnEvent; the payload is cast to LineShifter and not
 * otherwise used.
 */
using UnityEngine;

public class LineShiftObstacleEvent : TaskEvent 
{
	void Start () 
	{
		EventDispatcher.RegisterEvent("ON_SHIFT",this, (obj)=>
		{
			 HandleLineShifteronShift(obj as LineShifter);
		});
	}

	void HandleLineShifteronShift (LineShifter obj)
	{
		OnEvent();
	}
}
