using System.IO;
using BRIVONOR;
using UnityEngine;

public class LevelDataManager : Singleton<LevelDataManager> {
    public int numTotalLevel;

    public override void Awake () {
        base.Awake ();
        // Reads the level count from the "Count" text resource, which must parse as an integer.
        var levelAsset = Resources.Load<TextAsset>("Count");
        numTotalLevel = int.Parse(levelAsset.text);
    }

    /// <summary>
    /// Load all level data files.
    /// </summary>
    public LevelData[] LoadAllLevelData () {
        // The count is read again here, so changes made after Awake are picked up.
        var levelAsset = Resources.Load<TextAsset>("Count");
        numTotalLevel = int.Parse(levelAsset.text);

        LevelData[] allLevelData = new LevelData[numTotalLevel];
        for (int i = 0; i < allLevelData.Length; i++) {
            // Files are 1-based: index 0 loads Level_1. A missing file is created as an empty level.
            allLevelData[i] = LoadLevelData(i+1);
        }
        return allLevelData;
    }

    /// <summary>
    /// Load a level data file.
    /// </summary>
    public LevelData LoadLevelData(int level) {
        string levelIdentifyLabel = "Level_" + level;
        // Level 3 loads "Level_Data/Level_3".
        var levelData = Resources.Load<LevelData>("Level_Data/" + levelIdentifyLabel);
        if (levelData == null) {
            Debug.LogWarning("There is no data for level " + level + " yet!" + "\nCreated new one.");
            SaveLevelData(null, level);
            levelData = Resources.Load<LevelData>("Level_Data/" + levelIdentifyLabel);
        }
        return levelData;
    }

    /// <summary>
    /// Writes the level's file; a null levelData creates a new empty level. Unity's editor would
    /// go through AssetDatabase, here the file is written directly.
    /// </summary>
    private void SaveLevelData (LevelData levelData, int level) {
        if (levelData == null) {
            levelData = ScriptableObject.CreateInstance<LevelData>();
            levelData.levelID = level;
        }
        File.WriteAllText(dataFolderPath + "Level_" + level + ".json", JsonUtility.ToJson(levelData));
        WriteLevelDataCount();
    }

    public void RefreshLevelData(LevelData levelData) {
        if (levelData == null)
            return;
        SaveLevelData(levelData, levelData.levelID);
    }

    public static void WriteLevelDataCount () {
        File.WriteAllText("Assets/Resources/Count.txt", Directory.GetFiles(dataFolderPath, "Level_*.json").Length.ToString());
    }

    /// <summary>
    /// The asset path matching the Resources folder used above.
    /// </summary>
    public static string dataFolderPath = "Assets/Resources/Level_Data/";
}
