/*
 * Plays one sound each time the assigned hero state starts, subscribing to the static
 * HeroState.onStarted in Start and removing the handler in OnDestroy.
 */
using UnityEngine;

public class StateSound : MonoBehaviour {

	public HeroState state;
	public SoundClipWrap sound;
	// Use this for initialization
	void Start () {
		HeroState.onStarted += HandleHeroStateonStarted;
	}

	void OnDestroy () {
		HeroState.onStarted -= HandleHeroStateonStarted;
	}

	void HandleHeroStateonStarted (HeroState obj)
	{
		if(obj == state){
			sound.Play();
		}
	}
}
