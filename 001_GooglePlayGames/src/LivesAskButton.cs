/*
 * Button that asks for a life through the request manager, and does nothing when no request
 * manager is found.
 */
using UnityEngine;

public class LivesAskButton : MonoBehaviour 
{
	public UIButton button;

	// Use this for initialization
	void Start () {
		button.onClicked += HandleonClicked;	
	}

	void HandleonClicked (UIButton obj)
	{
		if (RequestManager.Find ())
		RequestManager.Find().AskForLife();
	}
}
