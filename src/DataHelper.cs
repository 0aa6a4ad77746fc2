using UnityEngine;

/// <summary>
/// Saved settings by GameDataID. Each value is stored under the ID's number, so the numbers must
/// not change. A bool is stored as 1 or 0.
/// </summary>
public static class DataHelper
{
	static string Key (GameDataID id)
	{
		return ((int)id).ToString ();
	}

	public static int LoadInt (GameDataID id, int defaultValue = 0)
	{
		return PlayerPrefs.GetInt (Key (id), defaultValue);
	}

	public static void SaveInt (GameDataID id, int value)
	{
		PlayerPrefs.SetInt (Key (id), value);
	}

	public static bool LoadBool (GameDataID id, bool defaultValue = false)
	{
		return LoadInt (id, defaultValue ? 1 : 0) != 0;
	}

	public static void SaveBool (GameDataID id, bool value)
	{
		SaveInt (id, value ? 1 : 0);
	}
}
