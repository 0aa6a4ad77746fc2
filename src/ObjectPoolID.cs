/*
 * Keys for pooled objects and effects. The entries after FX_Star at 101 number on implicitly, so
 * FX_GoalGood is 102 through FX_GoalIncredible at 104.
 */
using UnityEngine;

public enum ObjectPoolID
{
    #region Object

    None = 0,
    Box = 1,
	Fan = 2,
	ShootArea = 3,
	Button = 4,
    Portal = 5,
    EmptyTransform = 6,
    Wall = 9,
    GroundPlatform = 10,
    GameGround = 11,
    Outline = 12,

    IncrediblePoint = 13,
	
	SequenceTransform = 14,

    #endregion

    #region UI

    CoverImage = 51,

    #endregion

    #region Special Effect

    FX_Star=101,
    FX_GoalGood,
    FX_GoalPerfect,
    FX_GoalIncredible,

    #endregion
}
