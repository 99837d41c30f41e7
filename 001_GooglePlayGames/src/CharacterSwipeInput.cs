using UnityEngine;
using System;

/// <summary>
/// Turns swipes on the character select screen into steps of the carousel.
/// </summary>
public class CharacterSwipeInput : MonoBehaviour
{
	public SwipeControl swipe;

	public event Action onNext = () => {};
	public event Action onPrev = () => {};

	void Start()
	{
		swipe.onLeftSwipe += () => onNext();
		swipe.onRightSwipe += () => onPrev();
	}
}
