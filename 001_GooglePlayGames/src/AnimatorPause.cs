/*
 * Disables the attached Animator while the application is paused and enables it again on resume.
 */
using UnityEngine;

public class AnimatorPause : MonoBehaviour 
{
	private Animator animator;

	void Start()
	{
		animator = GetComponent<Animator>();
	}

	void OnApplicationPause(bool pauseStatus)
	{
		animator.enabled = !pauseStatus;
	}
}
