using UnityEngine;

/// <summary>
/// Saved game progress: each level's state, the last level played and the medal counts. Level 1
/// is UNLOCKED from the first run and every other level is LOCKED until a state is saved for it.
/// </summary>
public static class DataManager
{
	/// <summary>
	/// Levels from 1 to the level count with at least GOOD, PERFECT and INCREDIBLE. They are counted
	/// in InitializeData and kept current by SaveLevelState.
	/// </summary>
	public static int numGoodMedal;
	public static int numPerfectMedal;
	public static int numIncredibleMedal;

	const string levelStateKey = "LevelState_";
	const string lastestLevelKey = "LastestLevel";

	public static void InitializeData ()
	{
		numGoodMedal = 0;
		numPerfectMedal = 0;
		numIncredibleMedal = 0;
		int numTotalLevel = LevelDataHelper.GetNumTotalevel ();
		for (int i = 1; i <= numTotalLevel; i++) {
			CountMedals (LoadLevelState (i), 1);
		}
	}

	static void CountMedals (LevelState state, int amount)
	{
		if (state >= LevelState.GOOD)
			numGoodMedal += amount;
		if (state >= LevelState.PERFECT)
			numPerfectMedal += amount;
		if (state >= LevelState.INCREDIBLE)
			numIncredibleMedal += amount;
	}

	public static bool LoadBool (GameDataID id, bool defaultValue = false)
	{
		return DataHelper.LoadBool (id, defaultValue);
	}

	public static void SaveBool (GameDataID id, bool value)
	{
		DataHelper.SaveBool (id, value);
	}

	public static LevelState LoadLevelState (int level)
	{
		LevelState defaultState = level == 1 ? LevelState.UNLOCKED : LevelState.LOCKED;
		return (LevelState)PlayerPrefs.GetInt (levelStateKey + level, (int)defaultState);
	}

	public static void SaveLevelState (int level, LevelState state)
	{
		CountMedals (LoadLevelState (level), -1);
		PlayerPrefs.SetInt (levelStateKey + level, (int)state);
		CountMedals (state, 1);
	}

	public static int GetLevelState (LevelState state)
	{
		return (int)state;
	}

	public static int GetLastestLevel ()
	{
		return PlayerPrefs.GetInt (lastestLevelKey, 0);
	}

	public static void SetLastestLevel (int level)
	{
		PlayerPrefs.SetInt (lastestLevelKey, level);
	}
}
