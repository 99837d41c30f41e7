/*
 * Maps tutorial step events to indicator states: 0 for a Jump state step, 1 for other state steps,
 * 2 or 3 for a swipe direction below zero or not, 4 for boost, and 5 on any stop.
 */
using UnityEngine;

public class TutorialUI : MonoBehaviour {

	public UIIndicator indicator;
	// Use this for initialization
	void Start () {
		EventDispatcher.RegisterEvent("onTutorialPlay", this, HandleTutorialElementonPlay);
		EventDispatcher.RegisterEvent("onTutorialStop", this, HandleTutorialElementonStop);
	}

	void HandleTutorialElementonStop (object obj)
	{
		indicator.SetState(5);
	}

	void HandleTutorialElementonPlay (object obj)
	{
		if(obj is StateTutorial){
			string state = (obj as StateTutorial).stateName;
			if(state == "Jump"){
				indicator.SetState(0);
			}else{
				indicator.SetState(1);
			}
		}
		if(obj is SwipeTutorial){
			int dir = (obj as SwipeTutorial).direction;
			// A direction of 0 counts as not negative and shows state 3.
			if(dir < 0){
				indicator.SetState(2);
			}else{
				indicator.SetState(3);
			}
		}
		if(obj is BoostTutorial){
				indicator.SetState(4);
		}
	}
}
