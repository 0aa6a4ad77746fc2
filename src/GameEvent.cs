/*
 * Messenger event keys. In this code, GoalBox listens for Game_LevelReset and
 * Object_CheckIncredible and broadcasts Game_Win with the grade, and LevelButton sends the
 * LevelControl events.
 */
using UnityEngine;

public enum GameEvent
{
	None = 0,
	ChangeAudioVolume = 1,
	Game_LevelReset = 2,
	Game_UnlockNextLevel = 3,
	Game_Win = 4,
	Game_SceneMoveX = 5,
	Game_ShootBall = 6,
	Object_ButtonActive = 7,
	Object_ButtonDeactive = 8,
	Object_CheckIncredible = 9,
	Data_AllTransformInLevel = 10,
	Data_LastestLevel = 11,

	Data_MedalPerfect = 12,
	Data_MedalIncredible = 13,

	LevelEdit_Save = 14,
	LevelEdit_ChangeLevel = 15,

	LevelControl_StartMoveLevel = 16,
	LevelControl_MoveLevel = 17,
	LevelControl_EndMoveLevel = 18,
	LevelControl_ReadyLevel = 19,

	UIControl_CloseLevelSelectPanel = 20,

	Input_BeginDrag = 21,
	Input_OnDrag = 22,
	Input_EndDrag = 23,
	
}
