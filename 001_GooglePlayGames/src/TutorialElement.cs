/*
 * Base tutorial step that broadcasts ON_PLAY or ON_STOP through EventDispatcher with itself as
 * sender; disabling the component always sends a stop.
 */
using UnityEngine;

public class TutorialElement : MonoBehaviour {

	public const string ON_PLAY = "onTutorialPlay";
	public const string ON_STOP = "onTutorialStop";

	void OnDisable(){
		StopTutorial();
	}
	public virtual void PlayTutorial(){
		EventDispatcher.CallEvent(ON_PLAY, this);
	}

	public virtual void StopTutorial(){
		EventDispatcher.CallEvent(ON_STOP, this);
	}
}
