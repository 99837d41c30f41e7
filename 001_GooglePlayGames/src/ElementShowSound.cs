/*
 * Plays the assigned sound clip, if set, when OnShow is invoked.
 */
using UnityEngine;

public class ElementShowSound : MonoBehaviour {
    public SoundClipWrap soundClip;

    void OnShow() {
        if (soundClip) {
            soundClip.Play();
        }
    }
}
