/*
 * Drives the level editor. It tracks the current level number, persisted through DataHelper so the
 * editor reopens at the last edited level. It builds that level with LevelBuilder and writes it
 * back on save. ChangeLevel broadcasts LevelEdit_ChangeLevel before building. SaveLevel clears the
 * stored lists and broadcasts LevelEdit_Save so listeners can refill them before the data is
 * written. Both finish by broadcasting LevelControl_EndMoveLevel.
 */
using BRIVONOR;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof (LevelBuilder))]
public class LevelEditManager : Singleton<LevelEditManager> {
    [Header("UI Reference")]
    public Text txtLevel;

    int currentLevel = 1;
	LevelBuilder levelBuilder;
    [HideInInspector]
    public LevelData currentLevelData;

	public override void Start () {
		base.Start ();
		levelBuilder = GetComponent<LevelBuilder> ();
        currentLevel = DataHelper.LoadInt(GameDataID.LevelEdit_CurrentLevel, 1);
        // A step of 0 reloads the saved level without moving.
        ChangeLevel (0);
	}

    public void ChangeLevel (int forward) {
		currentLevel += forward;
        // Only the lower end is clamped: stepping back from level 1 gives 0, which becomes 1
        // again. There is no upper clamp.
        if (currentLevel <= 0)
            currentLevel = 1;
        txtLevel.text = currentLevel.ToString();
		Messenger.Broadcast (GameEvent.LevelEdit_ChangeLevel);
		// A null root leaves the spawned objects without a parent.
		levelBuilder.LoadLevelObjectsIntoRootTransform (currentLevel, null);
        currentLevelData = LevelDataHelper.GetLevelData(currentLevel);
        DataHelper.SaveInt(GameDataID.LevelEdit_CurrentLevel, currentLevel);
        Messenger.Broadcast(GameEvent.LevelControl_EndMoveLevel);
    }

	public void SaveLevel () {
		// This local variable hides the field of the same name.
		LevelData currentLevelData = LevelDataHelper.GetLevelData (currentLevel);
		// The lists are cleared before the broadcast so listeners add into empty lists, not onto
		// the old contents.
		currentLevelData.ClearData ();
		Messenger.Broadcast (GameEvent.LevelEdit_Save);
		LevelDataHelper.RefreshLevelData (currentLevelData);
        Messenger.Broadcast(GameEvent.LevelControl_EndMoveLevel);
    }
}
