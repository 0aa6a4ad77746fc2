/*
 * Drives the level editor. Each test saves the editor's current level, starts the editor scene,
 * then steps, moves, saves or swaps levels. Tests that write level files run inside Restoring, so
 * the JSON files and Count.txt go back to their earlier contents afterwards. Some tests then start
 * the game with Reached to check that it builds the edited levels as saved.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EditorTests : GameTest
{
    /// <summary>Runs the body, then puts back these level files and the count as they were.</summary>
    static void Restoring(Action body, params int[] levels)
    {
        // Count.txt is appended after the level paths, so the level count is restored along with
        // every listed level.
        string[] paths = levels.Select(i => LevelDataManager.dataFolderPath + "Level_" + i + ".json")
            .Append("Assets/Resources/Count.txt").ToArray();
        // A null entry marks a file that didn't exist. The finally block deletes such files, so a
        // level created by the body disappears even if an assertion throws.
        string[] kept = paths.Select(p => File.Exists(p) ? File.ReadAllText(p) : null).ToArray();
        try { body(); }
        finally
        {
            for (int i = 0; i < paths.Length; i++)
            {
                if (kept[i] == null) File.Delete(paths[i]);
                else File.WriteAllText(paths[i], kept[i]);
            }
        }
    }

    /// <summary>
    /// Saves the editor's remembered level first, so that Session.Start(1) opens on that level.
    /// </summary>
    static void Opens(int level)
    {
        DataHelper.SaveInt(GameDataID.LevelEdit_CurrentLevel, level);
        Session.Start(1);
    }

    static string LevelText { get { return Get<Text>("LevelText").text; } }

    [Fact]
    public void OpensOnItsLastLevelAndStepsNoLowerThanOne()
    {
        Opens(2);
        Assert.Equal("2", LevelText);
        GameObject wall = Session.Find("Wall_0");
        // Wall_0 of level 2 sits at (1.5, -2.5) in world space.
        Near(new Vector2(1.5f, -2.5f), wall.transform.position);

        // Two clicks from level 2 stop at 1, because stepping never goes below level 1.
        Session.Click("PreviousLevelButton");
        Session.Click("PreviousLevelButton");
        Assert.Equal("1", LevelText);
        // The wall from level 2 is deactivated, not destroyed, and the same GameObject comes back
        // when stepping forward again.
        Assert.False(wall.activeSelf);
        Assert.Equal("1", InView<GoalBox>().Single().tmLevelNumber.text);

        Session.Click("NextLevelButton");
        Assert.True(wall.activeSelf);
        // Stepping stores the new level in LevelEdit_CurrentLevel, so the editor reopens where it
        // was left.
        Assert.Equal(2, DataHelper.LoadInt(GameDataID.LevelEdit_CurrentLevel));
    }

    [Fact]
    public void SavedLevelsAreBuiltAgainAsEdited()
    {
        Restoring(() =>
        {
            // The portal on level 4 is moved and saved, then the empty transform on level 5. Going
            // back to 4 shows that the portal move was saved.
            Opens(4);
            Session.Move("Portal_0", -2, 2.5f);
            Session.Click("SaveButton");
            Session.Click("NextLevelButton");
            Session.Move("EmptyTransform_0", 0, -1);
            Session.Click("SaveButton");
            Session.Click("PreviousLevelButton");
            Near(new Vector2(-2, 2.5f), Session.Find("Portal_0").transform.position);

            // The game built from the saved files has linked portals and the star under the moved
            // empty transform. The mover drives a wall and the fan is automatic.
            Reached(5);
            Session.Start();
            Portal[] portals = Host.AllObjects().Select(g => g.GetComponent<Portal>()).Where(p => p != null).ToArray();
            Near(new Vector2(-2, 2.5f), portals[0].transform.localPosition);
            Assert.Same(portals[1], portals[0].otherPortal);
            Assert.Same(portals[0], portals[1].otherPortal);
            IncrediblePoint star = InView<IncrediblePoint>().Single();
            Near(new Vector2(0, -1), star.transform.parent.localPosition);
            Near(new Vector2(0.5f, 0.5f), star.transform.localPosition);
            Assert.NotNull(InView<TransformSequenceObject>().Single().controlTransform.GetComponent<WallScript>());
            Assert.True(InView<FanScript>().Single().isAutomatic);
        }, 4, 5);
    }

    [Fact]
    public void SteppingPastTheLastLevelCreatesAnEmptyOne()
    {
        Restoring(() =>
        {
            // Level 5 is the last, so Next creates level 6 with no objects and no shoot areas, and
            // writes 6 to Count.txt.
            Opens(5);
            Session.Click("NextLevelButton");
            Assert.Equal("6", LevelText);
            Assert.Empty(InView<BaseObject>());
            LevelData level = LevelEditHelper.GetCurrentLevelData();
            Assert.Equal(6, level.levelID);
            Assert.Empty(level.shootAreaData);
            Assert.Equal("6", File.ReadAllText("Assets/Resources/Count.txt"));

            // A later run builds the created level again, in the editor and beside level 5.
            Opens(6);
            // Stepping away and back makes the editor load level 6 from its file instead of from
            // memory.
            Session.Click("PreviousLevelButton");
            Session.Click("NextLevelButton");
            Assert.Equal("6", InView<GoalBox>().Single().tmLevelNumber.text);
            // Starting the game still focuses level 5, which sits beside the created level.
            Reached(5);
            Session.Start();
            Assert.Equal(5, Focus);
        }, 6);
    }

    [Fact]
    public void SwapExchangesTwoLevelsAfterBoxesAreCounted()
    {
        Restoring(() =>
        {
            Opens(1);
            // The counts for the left and right sides are logged when level 1 opens, before any
            // swap.
            Assert.Contains("Left: 0\nRight: 5", log);
            Session.Click("SwapButton");
            Session.Click("NextLevelButton");
            // After the swap, level 2 has no Wall_0 and level 1 has one, so the two levels'
            // contents traded places.
            Assert.Null(Session.Find("Wall_0"));
            Session.Click("PreviousLevelButton");
            Assert.NotNull(Session.Find("Wall_0"));
            // The loaded assets keep the level ids that match their file names, so only the
            // contents moved.
            Assert.Equal(1, Resources.Load<LevelData>("Level_Data/Level_1").levelID);
            Assert.Equal(2, Resources.Load<LevelData>("Level_Data/Level_2").levelID);
        }, 1, 2);
    }
}
