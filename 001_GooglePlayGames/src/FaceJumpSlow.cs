/*
 * Component holding slow-motion distance, minimum time scale and restore-time settings, with a
 * per-physics-step hook.
 */
using UnityEngine;

public class FaceJumpSlow : MonoBehaviour 
{
	public MonoBehaviour faceJumpMovement;
	public float distance = 8f;
	public float minTimeScale = 0.2f;
	public float restoreTime = 2f;
	
	private float timer;
	private float factor;
	private bool jumped;

	void FixedUpdate () 
	{
	}
}
