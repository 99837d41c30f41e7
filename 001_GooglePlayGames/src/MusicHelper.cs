/*
 * Keeps the music and ambient sources enabled only while PlayerData.music is 1, rechecked every
 * frame, and lets callers set their volumes or toggle a reverb mode.
 */
using UnityEngine;

public class MusicHelper : MonoBehaviour {

	static public MusicHelper Find() {
		return Finder.Find<MusicHelper>();
	}
	public AudioSource[] sources;
	public AudioSource music;
	public AudioSource ambient;

	public AudioReverbFilter reverb;

	float volumeReserve;
	public float musicVolumeWithReverb = 0.2f;
	void Start () {
		// Remembers the scene's music volume so MusicState(false) can restore it after reverb mode
		// lowers it.
		volumeReserve = music.volume;
		music.enabled = PlayerData.music == 1;
		ambient.enabled = PlayerData.music == 1;
	}

	void Update(){
		music.enabled = PlayerData.music == 1;
		ambient.enabled = PlayerData.music == 1;
	}

	public void MusicState (int val)
	{
		// The int is used directly as volume, so 0 mutes and 1 is full volume.
		music.volume = val;
	}

	public void AmbientState (int val)
	{
		ambient.volume = val;
	}

	public void MusicState (bool available)
	{
		reverb.enabled = available;
		if(available){
			music.volume = musicVolumeWithReverb;
		}else{
			music.volume = volumeReserve;
		}
	}
}
