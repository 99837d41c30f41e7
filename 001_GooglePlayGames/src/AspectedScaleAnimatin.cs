/*
 * Scales its object uniformly each animation step, using the value that scaleCurve gives at the
 * progress the base animation computes.
 */
using UnityEngine;

public class AspectedScaleAnimatin : UIAnimation {
	public AnimationCurve scaleCurve;
	
	protected override void DoAnimation(float delta) {
		base.DoAnimation(delta);
		
		transform.localScale = Vector3.one * scaleCurve.Evaluate(progress);
	}
}
