/*
 * Audio categories Sound and Music, with None as the zero default.
 */
using UnityEngine;

public enum AudioType
{
    None,
    Sound,
    Music,
}
