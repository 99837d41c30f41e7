/*
 * Base for input handlers, pairing a swipe source with the hero state controller.
 */
using UnityEngine;

public class InputState : MonoBehaviour
{
	public SwipeControl inputController;

	public HeroStateController stateController;
}
