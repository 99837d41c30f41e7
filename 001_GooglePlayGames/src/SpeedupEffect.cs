/*
 * Widens the camera's field of view with extra speed. It lerps from the start FOV to maxFOV by
 * additionalSpeed/maxSpeedup, so 1.5 of 3 gives 75 from 60, and the result is clamped at maxFOV.
 */
using UnityEngine;

public class SpeedupEffect : MonoBehaviour {

    public float maxFOV = 90 ;
    public float maxSpeedup = 3;
    float defaultFOV = 60;
	// Use this for initialization
	void Start () {
        defaultFOV = camera.fieldOfView;
	}
	
	void FixedUpdate () {
        camera.fieldOfView = Mathf.Lerp(defaultFOV, maxFOV, SpeedCurve.additionalSpeed/maxSpeedup);
	}
}
