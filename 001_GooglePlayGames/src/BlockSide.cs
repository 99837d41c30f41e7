/*
 * Four side values of a block, named N, E, S and W.
 */
using UnityEngine;

public enum BlockSide
{
	N,
	E,
	S,
	W
}
