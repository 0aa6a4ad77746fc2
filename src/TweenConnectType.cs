/*
 * Two ways of connecting tweens: Append is 0 and Join is 1.
 */
using UnityEngine;

public enum TweenConnectType
{
	Append = 0,
	Join = 1,
}
