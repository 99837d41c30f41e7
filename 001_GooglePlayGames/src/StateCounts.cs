/*
 * Counts hero states named Jump and Roll as they start, through the static HeroState.onStarted
 * event, and shows the totals with a reset button.
 */
using UnityEngine;

public class StateCounts : MonoBehaviour {

    public int jumpCount = 0;
    public int rollCount = 0;

	// Use this for initialization
	void Start () {
        HeroState.onStarted += HandleHeroStateonStarted;
	}

	void OnDestroy () {
        // The event is static, so the handler is removed here to keep it from outliving this
        // component.
        HeroState.onStarted -= HandleHeroStateonStarted;
	}

    void HandleHeroStateonStarted (HeroState obj)
    {
        if (obj.name == "Jump")
        {
            jumpCount++;
        }

        if (obj.name == "Roll")
        {
            rollCount++;
        }
    }

    void OnGUI()
    {
        GUILayout.BeginVertical("Box");
        if (GUILayout.Button("Reset"))
        {
            jumpCount = rollCount = 0;
        }

        GUILayout.Label("Jump count: " + jumpCount);
        GUILayout.Label("RollCount: " + rollCount);
        GUILayout.EndVertical();
    }
}
