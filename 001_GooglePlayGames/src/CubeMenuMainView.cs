/*
 * Shows or hides its game object, printing each change to the console.
 */
using UnityEngine;

public class CubeMenuMainView : MonoBehaviour {
	public void Show()
	{
		print("show");
		gameObject.SetActive(true);
	}
	public void Hide()
	{
		print("hide");
		gameObject.SetActive(false);
	}
}
