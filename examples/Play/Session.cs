using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host's part: registers the scenes, loads scene 0, runs frames at a fixed 1/60 s and turns
/// typed commands into input. The tests drive the game through the same methods.
/// </summary>
public static class Session
{
    public const float FrameTime = 1f / 60f;

    public static void Start(int scene = 0)
    {
        Host.Reset();
        Host.RegisterScene(0, GameScene.Build);
        Host.RegisterScene(1, EditorScene.Build);
        Host.LoadScene(scene);
        Frame();
    }

    public static void Frame() { Host.Frame(FrameTime); }

    public static void Wait(float seconds)
    {
        for (float t = 0; t < seconds - FrameTime / 2; t += FrameTime) Frame();
    }

    /// <summary>Puts the mouse at (x, y) in world units, held or not, and runs a frame.</summary>
    public static void Mouse(float x, float y, bool held)
    {
        Host.SetMouse(Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)), held);
        Frame();
    }

    /// <summary>Press at (x1, y1) in world units, move in steps (a frame each) to (x2, y2),
    /// release, then run the frames that follow.</summary>
    public static void Drag(float x1, float y1, float x2, float y2, float after = 4f, int steps = 10)
    {
        Mouse(x1, y1, true);
        for (int i = 1; i <= steps; i++)
            Mouse(Mathf.Lerp(x1, x2, (float)i / steps), Mathf.Lerp(y1, y2, (float)i / steps), true);
        Mouse(x2, y2, false);
        Wait(after);
    }

    /// <summary>The index-th live object with this name (a clone matches its prefab's name).</summary>
    public static GameObject Find(string name, int index = 0)
    {
        return Host.AllObjects().Where(g => g.name == name || g.name == name + "(Clone)").Skip(index).FirstOrDefault();
    }

    public static bool Click(string name, int index = 0)
    {
        GameObject target = Find(name, index);
        bool done = EventSystem.Click(target);
        if (!done) Console.WriteLine(target == null ? "No live object named " + name : name + " is covered and takes no click");
        Frame();
        return done;
    }

    public static void Key(KeyCode key)
    {
        Host.PressKey(key);
        Frame();
    }

    /// <summary>Stands for dragging an object in the level editor.</summary>
    public static void Move(string name, float x, float y)
    {
        GameObject target = Find(name);
        if (target == null) { Console.WriteLine("No live object named " + name); return; }
        target.transform.position = new Vector3(x, y, target.transform.position.z);
        Frame();
    }

    /// <summary>Scene change as the game does it, through SceneController.</summary>
    public static void Scene(int index)
    {
        SceneController.instance.LoadScene(index);
        Wait(1.5f);
    }

    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        LevelTransition transition = LevelTransition.instance;
        if (transition != null)
        {
            sb.AppendLine("Level in focus: " + transition.GetCurrentLevelIndex());
            int count = LevelDataHelper.GetNumTotalevel();
            for (int i = 1; i <= count; i++) sb.AppendLine("  level " + i + ": " + DataManager.LoadLevelState(i));
        }
        foreach (GameObject go in Host.AllObjects())
        {
            Text text = go.GetComponent<Text>();
            if (text != null && text.text != "") sb.AppendLine("  text " + go.name + ": " + text.text.Replace("\n", " / "));
            TextMesh mesh = go.GetComponent<TextMesh>();
            if (mesh != null) sb.AppendLine("  text " + go.name + ": " + mesh.text);
        }
        foreach (GameObject go in Host.AllObjects())
        {
            if (go.GetComponent<BaseObject>() == null) continue;
            Vector3 p = go.transform.position;
            if (Mathf.Abs(p.x) > 9) continue;
            sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "  object {0} at ({1:0.00}, {2:0.00})", go.name, p.x, p.y));
        }
        return sb.ToString();
    }

    /// <summary>Runs one typed command; false on quit.</summary>
    public static bool Run(string line)
    {
        string[] w = line.Split('#')[0].Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        Func<int, float> f = i => float.Parse(w[i], CultureInfo.InvariantCulture);
        switch (w[0])
        {
            case "drag": Drag(f(1), f(2), f(3), f(4), 4f, w.Length > 5 ? (int)Math.Round(f(5) / FrameTime) : 10); break;
            case "click": Click(w[1], w.Length > 2 ? int.Parse(w[2]) : 0); break;
            case "key": Key(w[1] == "escape" ? KeyCode.Escape : (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
            case "wait": Wait(f(1)); break;
            case "show": Console.Write(Show()); break;
            case "scene": Scene(int.Parse(w[1])); break;
            case "move": Move(w[1], f(2), f(3)); break;
            case "quit": return false;
            default: Console.WriteLine("Commands: drag X1 Y1 X2 Y2 [SECONDS], click NAME [N], key escape, wait SECONDS, show, scene N, move NAME X Y, quit"); break;
        }
        return !Host.quitRequested;
    }
}
