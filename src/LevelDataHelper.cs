/// <summary>
/// Static shortcuts that forward loading, counting and saving of level data to the LevelDataManager
/// singleton, so that instance must exist before any call.
/// </summary>
public static class LevelDataHelper {

	public static LevelData GetLevelData (int level) {
		return LevelDataManager.instance.LoadLevelData (level);
	}

	public static LevelData[] LoadAllLevelData () {
		return LevelDataManager.instance.LoadAllLevelData ();
	}

    public static int GetNumTotalevel () {
        return LevelDataManager.instance.numTotalLevel;
    }

	public static void RefreshLevelData (LevelData levelData) {
		LevelDataManager.instance.RefreshLevelData (levelData);
	}
}
