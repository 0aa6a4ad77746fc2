/*
 * Level progress values, ordered from LOCKED at -1 up to INCREDIBLE at 3.
 */
using UnityEngine;

public enum LevelState
{
    LOCKED = -1,
    UNLOCKED = 0,
    GOOD = 1,
    PERFECT = 2,
    INCREDIBLE = 3
}
