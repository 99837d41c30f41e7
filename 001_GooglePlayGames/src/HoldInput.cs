using UnityEngine;

/// <summary>
/// Raises this input on a hold.
/// </summary>
public class HoldInput : BaseInput {

    public SwipeControl swiper;
	// Use this for initialization
	void Start ()
	{
		swiper.onHold += ProcessInput;
	}
}
