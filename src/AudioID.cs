/*
 * Audio keys with fixed values; ButtonPushScript plays Click and GoalBox plays Win.
 */
using UnityEngine;

public enum AudioID
{
    AllAudio = -1,
    None = 0,
    BGMusic = 1,

    Click = 10,
    BallHit = 11,
    Win = 12,
    Slingshot = 13,
}
