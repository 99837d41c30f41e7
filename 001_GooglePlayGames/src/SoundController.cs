using UnityEngine;

public class SoundController : MonoBehaviour {


	// Update is called once per frame
	void Update () {
		// Follows the global sound switch every frame.
		audio.enabled = SoundClipWrap.enableSounds;
	}
}
