/*
 * Tag string constants, each equal to its own name.
 */
using UnityEngine;

public static class GameTag
{
    public const string Goal = "Goal";
    public const string Button = "Button";
	public const string Portal = "Portal";
	public const string Incredible = "Incredible";
}
