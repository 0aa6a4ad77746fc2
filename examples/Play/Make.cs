using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small helpers for building scene objects and blank placeholder art, as the engine would load
/// them from the scene file.
/// </summary>
public static class Make
{
    public static GameObject Obj(string name, Transform parent, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    public static GameObject Ui(string name, Transform parent, float x = 0, float y = 0, float w = 100, float h = 100)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        RectTransform rect = (RectTransform)go.transform;
        rect.anchoredPosition = new Vector2(x, y);
        rect.sizeDelta = new Vector2(w, h);
        return go;
    }

    /// <summary>What both scenes start with: the MessengerHelper, and the main camera fitted to a
    /// width of 16 units with its bottom at y = -4.5.</summary>
    public static void MessengerAndCamera()
    {
        Add<MessengerHelper>(Obj("MessengerHelper", null));
        GameObject camera = Obj("Main Camera", null);
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        Add<Camera>(camera).orthographicSize = 5;
        FixCamera fixCamera = Add<FixCamera>(camera);
        fixCamera.desireWidth = 16;
        fixCamera.bottomAnchor = -4.5f;
    }

    /// <summary>A LevelBuilder whose level list is what the editor stored: an empty array that
    /// its OnValidate fills from the level files.</summary>
    public static LevelBuilder LevelBuilder(GameObject go)
    {
        LevelBuilder builder = Add<LevelBuilder>(go);
        builder.allLevelData = new LevelData[0];
        builder.OnValidate();
        return builder;
    }

    public static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

    public static Sprite Sprite(string name, int widthPx, int heightPx)
    {
        Sprite s = UnityEngine.Sprite.Create(new Texture2D(widthPx, heightPx), new Rect(0, 0, widthPx, heightPx), new Vector2(0.5f, 0.5f), 100f);
        s.name = name;
        return s;
    }

    public static AudioClip Clip(string name, float seconds)
    {
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    public static SpriteRenderer SpriteObj(string name, Transform parent, Sprite sprite, float x = 0, float y = 0)
    {
        SpriteRenderer r = Add<SpriteRenderer>(Obj(name, parent, x, y));
        r.sprite = sprite;
        return r;
    }

    public static Image Image(string name, Transform parent, float x = 0, float y = 0, float w = 100, float h = 100)
    {
        return Add<Image>(Ui(name, parent, x, y, w, h));
    }

    public static Text Text(string name, Transform parent, string text, float x = 0, float y = 0)
    {
        Text t = Add<Text>(Ui(name, parent, x, y, 300, 60));
        t.text = text;
        return t;
    }

    /// <summary>A button with an image, an icon child and the push effect, clicks bound to the
    /// given calls (the inspector's OnClick list).</summary>
    public static Button Button(string name, Transform parent, float x, float y, params Action[] onClick)
    {
        GameObject go = Ui(name, parent, x, y, 120, 80);
        Add<Image>(go);
        Button b = Add<Button>(go);
        Ui(name + "Icon", go.transform, 0, 0, 60, 60);
        foreach (Action a in onClick) b.onClick.AddListener(new UnityEngine.Events.UnityAction(a));
        Add<ButtonPushScript>(go);
        return b;
    }

    public static Canvas Canvas(string name, int sortingOrder)
    {
        GameObject go = Ui(name, null, 0, 0, 1920, 1080);
        Canvas c = Add<Canvas>(go);
        c.sortingOrder = sortingOrder;
        return c;
    }

    public static BoxCollider2D Box(GameObject go, float w, float h, bool trigger, string tag = "Untagged", float x = 0, float y = 0)
    {
        BoxCollider2D c = Add<BoxCollider2D>(go);
        c.size = new Vector2(w, h);
        c.offset = new Vector2(x, y);
        c.isTrigger = trigger;
        go.tag = tag;
        return c;
    }
}
