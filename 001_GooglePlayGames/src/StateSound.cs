using UnityEngine;

public class StateSound : MonoBehaviour {

	public HeroState state;
	public SoundClipWrap sound;
	// Use this for initialization
	void Start () {
		// Subscribes to a static event and never removes the handler.
		HeroState.onStarted += HandleHeroStateonStarted;
	}

	void HandleHeroStateonStarted (HeroState obj)
	{
		if(obj == state){
			sound.Play();
		}
	}
}
