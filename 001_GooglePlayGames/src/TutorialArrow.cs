/*
 * Moves the tutorial arrow from start to end using real time, easing its speed and fading it by
 * the alpha curve. It then hides the arrow for delay seconds and replays only if the indicator
 * still shows its view.
 */
using UnityEngine;

public partial class TutorialArrow : MonoBehaviour {

	public Vector3 start;
	public Vector3 end;
	public float time = 2;
	public float delay = 1;
	public UIIndicator indicator;
	public UIView view;
	public PlaneEditor plane;
	public AnimationCurve alpha;

	private float timer = 0;


	private float delta;
	private float last;
	void Update () {
		delta = Time.realtimeSinceStartup - last;
		last = Time.realtimeSinceStartup;
		if(view.show){
			timer += delta;
			// Eases in from 0 to 1. With time 2, one second in gives about 0.29.
			float t = 1 - Mathf.Cos(Mathf.PI / 2 * timer / time);

			localPosition = Vector3.Lerp(start, end, t);
			plane.alpha = alpha.Evaluate(t);

			if(timer > time){
				view.show = false;
				Timer.Create(delay, true).onTimeUp += (obj) =>{
					obj.Remove();
					timer = time - timer;
					if(indicator.states[indicator.state] == view){
						view.show = true;
					}
				};
			}
		}
	}
}
