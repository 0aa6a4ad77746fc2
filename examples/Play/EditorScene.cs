using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene 1, the level editor, built as the engine would load it: the editor with its level
/// builder, the data manager, the same pools, the level number and the Next, Previous and Save
/// buttons; SwapButton runs ListLevelUtils.SwapLevel on levels 1 and 2.
/// </summary>
public static class EditorScene
{
    public static void Build()
    {
        Make.MessengerAndCamera();

        GameObject managers = Make.Obj("LevelEditor", null);
        Make.Add<LevelDataManager>(managers);
        Make.Add<PoolingSystem>(managers).startupPools = Prefabs.Pools();
        Make.LevelBuilder(managers);
        LevelEditManager editor = Make.Add<LevelEditManager>(managers);
        ListLevelUtils utils = Make.Add<ListLevelUtils>(managers);
        utils.swapLevelA = 1;
        utils.swapLevelB = 2;

        Canvas canvas = Make.Canvas("Canvas", 0);
        editor.txtLevel = Make.Text("LevelText", canvas.transform, "", 0, 480);
        EditorButton("PreviousLevelButton", canvas.transform, -200, () => editor.ChangeLevel(-1));
        EditorButton("NextLevelButton", canvas.transform, 200, () => editor.ChangeLevel(1));
        EditorButton("SaveButton", canvas.transform, 400, editor.SaveLevel);
        // Stands for the inspector's context menu on ListLevelUtils.
        EditorButton("SwapButton", canvas.transform, 600, utils.SwapLevel);
    }

    static void EditorButton(string name, Transform parent, float x, UnityEngine.Events.UnityAction onClick)
    {
        GameObject go = Make.Ui(name, parent, x, 480, 120, 80);
        Make.Add<Image>(go);
        Make.Add<Button>(go).onClick.AddListener(onClick);
    }
}
