using UnityEngine;

/// <summary>
/// Plays its clip on the audio source beside it while sounds are enabled.
/// </summary>
public class SoundClipWrap : MonoBehaviour
{
    public static bool enableSounds = true;

    public AudioClip clip;

    public void Play(float volume = 1)
    {
        if (enableSounds && audio)
        {
            audio.PlayOneShot(clip, volume);
        }
    }
}
