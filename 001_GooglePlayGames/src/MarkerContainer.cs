using UnityEngine;

/// <summary>
/// The mission markers of the menu cube, one a mission in the missions' order, and the highlight
/// put on the marker of the mission to play next, moved whenever the cube shows.
/// </summary>
public class MarkerContainer : MonoBehaviour
{
    public MissionMarker[] markers = new MissionMarker[0];
    public GameObject currentMarker;

    public void ShowAllMarkers()
    {
        foreach (MissionMarker marker in markers)
        {
            marker.gameObject.SetActive(true);
            marker.UpdateState();
        }
    }

    public void HideAllMarkers()
    {
        foreach (MissionMarker marker in markers)
        {
            marker.gameObject.SetActive(false);
        }
    }

    public void UpdateCurrentMarker()
    {
        int index = MissionManager.Find().GetLast();
        if (index < 0 || index >= markers.Length)
        {
            return;
        }
        currentMarker.transform.parent = markers[index].transform;
        currentMarker.transform.localPosition = Vector3.zero;
        currentMarker.transform.localRotation = Quaternion.identity;
    }

    void OnEnable()
    {
        UpdateCurrentMarker();
    }
}
