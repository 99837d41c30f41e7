/*
 * Runs the inherited input handling on each double tap from the swipe control.
 */
using UnityEngine;

public class DoubleTapInput : BaseInput {

	public SwipeControl swipeCtrl;

	void Start()
	{
		swipeCtrl.onDoubleTap += ProcessInput;
	}
}
