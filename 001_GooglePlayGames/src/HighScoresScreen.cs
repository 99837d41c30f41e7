/*
 * Sends its single button's click to the MagicBoxScreen state via the root states controller.
 */
using UnityEngine;

public class HighScoresScreen : UIController {
    public UIButton button;
	// Use this for initialization
	void Start () 
	{
        button.onClicked += delegate(UIButton a) {
            (rootControler as UIStatesController).Show ("MagicBoxScreen",false);
        };
	}
	
	
}
