using UnityEngine;

/// <summary>
/// Its Finish button ends the current mission as a success; before any mission has started, current
/// is null and the button does nothing.
/// </summary>
public class FastMissionEdd : MonoBehaviour {

    Mission current;

	// Use this for initialization
	void Start () {
        MissionManager.Find().onMissionStart += HandleonMissionStart;
	}

    void HandleonMissionStart (MissionManager obj)
    {
        current = obj.activeMission;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {

        // Pushed down 400 pixels to clear other overlays.
        GUILayout.Space(400);
        if (GUILayout.Button("Finish") && current)
        {
            current.EndMission(true);
        }
    }
}
