using UnityEngine;

/// <summary>
/// Daily chelenge reward.
/// </summary>
public class DailyChelengeReward : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
