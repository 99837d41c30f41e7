using UnityEngine;

public class ObstacleSundController : MonoBehaviour {


	// Update is called once per frame
	void Update () {
		// Obstacle audio is silenced whenever movement is stopped.
		audio.enabled = Movement.canMove;
	}
}
