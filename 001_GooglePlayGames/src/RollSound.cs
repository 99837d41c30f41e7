/*
 * When the watched hero state starts, plays the roll clip at index MechanimController.randomRoll,
 * skipping it if the index is past the array or the entry is unset.
 */
using UnityEngine;

public class RollSound : MonoBehaviour {

	public HeroState state;
	public SoundClipWrap[] sounds;
	// Use this for initialization
	void Start () {
		HeroState.onStarted += HandleHeroStateonStarted;
	}

	void OnDestroy () {
		HeroState.onStarted -= HandleHeroStateonStarted;
	}

	void HandleHeroStateonStarted (HeroState obj)
	{
		if(obj == state && sounds.Length > MechanimController.randomRoll && sounds[(int)MechanimController.randomRoll]){
			sounds[(int)MechanimController.randomRoll].Play();
		}
	}
}
