/*
 * Attaches a click handler to the assigned button when the component starts.
 */
using UnityEngine;

public class UIResetButton : UIController 
{
	public UIButton button;

	void Start()
	{
		button.onClicked += OnResetClick;
	}

	void OnResetClick (UIButton button) 
	{
	}
}
