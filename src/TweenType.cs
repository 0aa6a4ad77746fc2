/*
 * Tween kinds move, rotate and scale, numbered 0 to 2.
 */
using UnityEngine;

public enum TweenType
{
	Move = 0,
	Rotate = 1,
	Scale = 2,
}
