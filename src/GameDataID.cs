/*
 * Keys for saved game data: settings, tutorial and other flags at 0 to 5, achievement entries from
 * 100, and a check at 201.
 */
using UnityEngine;

public enum GameDataID
{
	#region Setting
	
	Setting_Music = 0,
	Setting_Sound = 1,
	
	#endregion

	#region Tutorial
	
	Tutorial_Gameplay = 2,
	
	#endregion
	
	RateGame = 3,
	
	NotificationCheck_Leaderboard = 4,
	
	LevelEdit_CurrentLevel = 5,

	#region Achievement
	
	Achievement_ShootTime = 100,
	Achievement_LevelReach = 101,
	Achievement_PerfectMedal = 102,
	Achievement_IncredibleMedal = 103,
	
	#endregion

	SecretCheck_1 = 201,
}
