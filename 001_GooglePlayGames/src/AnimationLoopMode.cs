/*
 * Whether an animation plays once, loops, or ping-pongs.
 */
using UnityEngine;

public enum AnimationLoopMode 
{
	Once,
	Loop,
	PingPong
}
