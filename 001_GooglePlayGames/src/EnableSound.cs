/*
 * Plays the assigned sound every time this component becomes enabled.
 */
using UnityEngine;

public class EnableSound : MonoBehaviour {
    public SoundClipWrap sound;

    void OnEnable() {
        sound.Play();
    }
}
