using UnityEngine;

public class SwipeEvent : TaskEvent 
{

	// Use this for initialization
	void Start () 
	{
		// The swipe direction is ignored; every swipe counts.
		Finder.Find<LineSwipeInput>().onSwipe += (int a) =>
		{
			OnEvent ();
		};
	}
}
