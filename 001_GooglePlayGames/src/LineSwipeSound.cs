using UnityEngine;

/// <summary>
/// Holds a swipe sound field and a hero field; Start and Update do nothing.
/// </summary>
public class LineSwipeSound : MonoBehaviour {

	public SoundClipWrap sound;
	
	Hero hero;
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
}
