/*
 * Sends clicks on the back button to the root controller, cast to a states controller, so that it
 * goes back.
 */
using UnityEngine;

public class UIBackButtonController : UIController 
{
    public UIButton back;

    // Use this for initialization
    void Start () 
	{
	    back.onClicked += OnBackButtonClicked;	
	}

    void OnBackButtonClicked(UIButton button)
    {
        (rootControler as UIStatesController).Back();
    }
}
