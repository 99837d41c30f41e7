/*
 * Debug box showing the hero's speed, the distance multiplier and the speed curve's grow scale.
 */
using UnityEngine;

public class ScoreTaskDebugGUI : MonoBehaviour {

	void OnGUI () {
        GUILayout.BeginVertical("Box");
        GUILayout.Label("Speed: " + Hero.Find().movementState.speed);
        GUILayout.Label("Distance mul: " + PlayerStatistics.distanceMultiplier);
        GUILayout.Label("GrowScale: " + SpeedCurve.growScale);
        GUILayout.EndVertical();
	}
}
