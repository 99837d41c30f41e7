/*
 * Eases Unity's global Time.timeScale down to 0 (Pause) or up to 1 (Play) over `time` seconds,
 * each through a Timer that sets the exact end value and removes itself when time is up.
 */
using UnityEngine;

public class ActionPause : MonoBehaviour {

	private Timer stopTimer, playTimer;
	public float time = .5f;

	public void Pause(){
		stopTimer = Timer.Create(time, true);
		stopTimer.OnTick += (obj, arg2) => {
			// With time 0.5 and 0.1 left, scale is 0.2, falling toward 0.
			Time.timeScale = obj.timeLeft / time;
		};
		stopTimer.onTimeUp += (obj) => {
			Time.timeScale = 0f;
			obj.Remove();
			stopTimer = null;
		};
	}

	public void Play(){
		// Removes a pause that is still easing down, so only the play timer writes Time.timeScale
		// from here on.
		if(stopTimer) stopTimer.Remove();

		playTimer = Timer.Create(time, true);
		playTimer.OnTick += (obj, arg2) => {
			// With time 0.5 and 0.4 left, scale is 0.2, rising toward 1.
			Time.timeScale = 1 - obj.timeLeft / time;
		};
		playTimer.onTimeUp += (obj) => {
			Time.timeScale = 1f;
			obj.Remove();
			playTimer = null;
		};
	}
}
