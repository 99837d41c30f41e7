/*
 * Move kinds: none, all, or a swipe in one of four directions.
 */
using UnityEngine;

public enum MoveTypes
{
	None,
	All,
	SwipeUp,
	SwipeDown,
	SwipeLeft,
	SwipeRight
}
