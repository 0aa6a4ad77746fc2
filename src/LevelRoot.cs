/*
 * One slot in the scrolling strip of levels: a root transform plus the level it holds. LoadLevel
 * clears the slot and fills it with that level's objects, the shared first or last level canvas,
 * or nothing, adding a cover image over locked levels.
 */
using UnityEngine;
using BRIVONOR;

[System.Serializable]
public class LevelRoot {
	public Transform rootTransform;
	/// <summary>
	/// Matches no valid level, so the first LoadLevel always builds.
	/// </summary>
	public int levelContain = -69;

	public void ClearLevelObjects ()
	{
		for (int i = 0; i < rootTransform.childCount; i++) {
			rootTransform.GetChild (i).gameObject.SetActive (false);
		}
	}
	public void LoadLevel (int level)
	{
		int numTotalLevel = LevelDataHelper.GetNumTotalevel ();
		// Valid levels run from 0 to total + 1, so 0 through 31 for 30 levels; others leave the
		// slot empty but still record the index.
		if (level < 0 || level > numTotalLevel + 1) {
			ClearLevelObjects ();
			levelContain = level;
			return;
		}
		if (levelContain == level) {
			return;
		}

		ClearLevelObjects ();
		if (level == 0) {
			// The canvas is one shared transform, so parenting it here takes it out of any other
			// slot.
			Transform firstLevel = CustomLevelCanvas.instance.t_transform;
			firstLevel.SetParent (rootTransform);
			firstLevel.localPosition = new Vector2 (0, Camera.main.transform.position.y);
			CustomLevelCanvas.instance.OpenFirstLevelCanvas ();
			levelContain = level;
			return;
		}
		if (level == numTotalLevel + 1) {
			Transform lastLevel = CustomLevelCanvas.instance.t_transform;
			lastLevel.SetParent (rootTransform);
			lastLevel.localPosition = new Vector2 (0, Camera.main.transform.position.y);
			CustomLevelCanvas.instance.OpenLastLevelCanvas ();
			levelContain = level;

			if (DataManager.LoadLevelState (level - 1) == LevelState.LOCKED
				|| (DataManager.LoadLevelState (level - 1) == LevelState.UNLOCKED)) {
				Transform coverImage = PoolingHelper.SpawnObject (ObjectPoolID.CoverImage).transform;
				coverImage.SetParent (rootTransform);
				// The cover sits levelDistanceExtend to the left of the root.
				coverImage.SetLocalXY (-LevelTransition.instance.levelDistanceExtend, Camera.main.transform.position.y);
			}
			return;
		}

		if (DataManager.LoadLevelState (level) == LevelState.LOCKED) {
			Transform coverImage = PoolingHelper.SpawnObject (ObjectPoolID.CoverImage).transform;
			coverImage.SetParent (rootTransform);
			coverImage.SetLocalXY (-LevelTransition.instance.levelDistanceExtend, Camera.main.transform.position.y);
		}

		levelContain = level;
		LevelBuilder.instance.LoadLevelObjectsIntoRootTransform (level, rootTransform);
	}
}
