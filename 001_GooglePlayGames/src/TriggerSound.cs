/*
 * On trigger entry, plays the wrapped sound if set and the attached AudioSource if present and
 * sounds are enabled.
 */
using UnityEngine;

public class TriggerSound : MonoBehaviour {

	public Trigger trigger;
	public SoundClipWrap sound;

	// Use this for initialization
	void Start () {
		trigger.onEnter += (Trigger arg1, GameObject arg2) => {
			if(sound) sound.Play();
			if(audio && SoundClipWrap.enableSounds)audio.Play();
		
		};
	}
}
