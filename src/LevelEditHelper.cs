public static class LevelEditHelper {
    /// <summary>
    /// Returns the data loaded by the last ChangeLevel. It is null before that runs.
    /// </summary>
    public static LevelData GetCurrentLevelData () {
        return LevelEditManager.instance.currentLevelData;
    }
}
