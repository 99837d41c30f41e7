/*
 * Countdown shown after a pause. It is measured in real time, so it runs while the time scale is
 * 0. When it reaches zero, movement is re-enabled and the InGame state is shown.
 */
using UnityEngine;

public class ResumeScreen : UIAnimatedController {

	public UIIndicator count;
	public int countdownValue;

	float countdown = 0;
	int countdownIndicator = 0;
	float absoluteTime;

	public override void ViewDidAppear()
	{
		Movement.canMove = false;
		countdown = countdownValue;
		absoluteTime = Time.realtimeSinceStartup;
		countdownIndicator = countdownValue;
		count.SetState(3);
	}

	void Update () {
		if(view.show){
			countdown -= Time.realtimeSinceStartup - absoluteTime;
			absoluteTime = Time.realtimeSinceStartup;
			// With countdownValue 3, the indicator goes to state 1 after one second and state 0
			// after two, and the game resumes after three.
			if(Mathf.CeilToInt(countdown) != countdownIndicator){
				countdownIndicator = Mathf.CeilToInt(countdown);
				if(countdownIndicator <= 0){
					Movement.canMove = true;
					UIStatesController rc = rootControler as UIStatesController;
					rc.Show("InGame");
				}
				else{
					count.SetState(countdownIndicator - 1);
				}
			}
		}
	}
}
