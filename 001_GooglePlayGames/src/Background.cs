/*
 * Turns the cube camera on when this animated view has appeared and off when it has disappeared,
 * before the base handling runs.
 */
using UnityEngine;

public class Background : UIAnimatedController {

	public Camera cubeCam;

	public override void ViewDidAppear ()
	{
		cubeCam.enabled = true;
		base.ViewDidAppear ();
	}

	public override void ViewDidDisappear ()
	{
		cubeCam.enabled = false;
		base.ViewDidDisappear ();
	}
}
