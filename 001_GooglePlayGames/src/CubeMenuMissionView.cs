/*
 * Toggles this view together with its markers; showing also refreshes the current marker's state.
 */
using UnityEngine;

public class CubeMenuMissionView : MonoBehaviour {
	public MarkerContainer markers;
	public void Show()
	{
		gameObject.SetActive(true);
		markers.ShowAllMarkers();
		markers.UpdateCurrentMarker();
	}
	public void Hide()
	{
		gameObject.SetActive(false);
		markers.HideAllMarkers();
	}
}
