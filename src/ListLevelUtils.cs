/*
 * Editor-side checks and reordering for level data. On Awake it logs how many levels place the
 * goal box right of x = 0 and how many left of it. A box at exactly 0 counts in neither.
 * CheckLevelData logs the array index of every level whose levelID repeats an earlier one.
 * SwapLevel exchanges two levels' files. All of this reads LevelBuilder.instance.allLevelData,
 * which must already be filled.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This scripts does nothing in game.
/// </summary>
public class ListLevelUtils : MonoBehaviour {
    public int fixLevel;
    [Header("Swap Level")]
    public int swapLevelA;
    public int swapLevelB;
    public int startLevelDescend;
    public int startLevelInsert;
    public int levelBeInserted;

    private void Awake () {
        CountBoxPosition();
    }

    private void CheckLevelData () {
        List<int> listInt = new List<int>();
        // The first level seeds the list and the loop starts at index 1. At least one level must
        // exist.
        listInt.Add(LevelBuilder.instance.allLevelData[0].levelID);
        for (int i = 1; i < LevelBuilder.instance.allLevelData.Length; i++) {
            if (listInt.Contains(LevelBuilder.instance.allLevelData[i].levelID)) {
                // This logs the array index, not the ID. For example, IDs [1, 2, 2] log 2.
                Debug.Log(i);
            } else {
                listInt.Add(LevelBuilder.instance.allLevelData[i].levelID);
            }
        }
    }

    private void CountBoxPosition () {
        int left = 0;
        int right = 0;
        for (int i = 0; i < LevelBuilder.instance.allLevelData.Length; i++) {
            // Every level must have goalBoxData, or this read fails.
            if (LevelBuilder.instance.allLevelData[i].goalBoxData.position.x > 0)
                right++;
            else if (LevelBuilder.instance.allLevelData[i].goalBoxData.position.x < 0)
                left++;
        }
        Debug.Log("Left: " + left + "\nRight: " + right);
    }

    public void SwapLevel () {
        LevelData levelA = LevelDataHelper.GetLevelData(swapLevelA);
        LevelData levelB = LevelDataHelper.GetLevelData(swapLevelB);
        // Each is written to the other's file under its new levelID, then both files are read
        // back so the loaded data follows its file again.
        levelA.levelID = swapLevelB;
        levelB.levelID = swapLevelA;
        // Both levels are loaded before either is written. Writing A under B's number overwrites
        // B's file.
        LevelDataHelper.RefreshLevelData(levelA);
        LevelDataHelper.RefreshLevelData(levelB);
        LevelDataHelper.GetLevelData(swapLevelA);
        LevelDataHelper.GetLevelData(swapLevelB);
    }

    private void AscendLevel () {
    }

    private void DescendLevel () {
    }

    private void RefreshLevelID () {
    }
}
