/*
 * Wrap modes for UI animations: play once, loop, or ping-pong.
 */
using UnityEngine;

public enum UIAnimationWrapMode
{
    Once,
    Loop,
    PingPong
}
