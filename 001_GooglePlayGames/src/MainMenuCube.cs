/*
 * Passes the watched element's show and hide events on to the cube main view.
 */
using UnityEngine;

public class MainMenuCube : UIElement {

	public UIElement element;
	public CubeMenuMainView cubeView;
	void Start () {
		element.onShow += OnOnShow;
	}

	void OnOnShow (UIElement uiElement)
	{
		if(uiElement.show)
		{
			cubeView.Show();
		}
		else
		{
			cubeView.Hide();
		}
	}

}
