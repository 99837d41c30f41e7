/*
 * Turns on its effect when MissionManager reports a mission finish with a true result.
 */
using UnityEngine;

public class WinParticles : MonoBehaviour
{

	public GameObject effect;

	void Start ()
	{
		MissionManager.Find().onMissionFinishResult += HandleonMissionFinishResult;
	}

	void HandleonMissionFinishResult (MissionManager arg1, bool arg2)
	{
		if (arg2)
		{
			effect.SetActive(true);
		}
	}


}
