// Stand-in for Unity's Time, Input, Screen, Camera, Debug and Application, written for this
// project. Host feeds time and input; the device services only record and log what they are asked.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, unscaledDeltaTime, time, unscaledTime, timeScale = 1f;
        public static int frameCount;

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
        internal static void Reset() { deltaTime = unscaledDeltaTime = time = unscaledTime = 0; timeScale = 1f; frameCount = 0; }
    }

    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32 }

    public static class Input
    {
        internal static Vector2 pendingMouse;
        internal static bool pendingHeld;
        internal static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static bool held, down, up;

        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// Only button 0 is tracked: any other button always reads false here, unlike Unity, which
        /// reports the right and middle buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        internal static void NextFrame()
        {
            mousePosition = pendingMouse;
            down = pendingHeld && !held;
            up = !pendingHeld && held;
            held = pendingHeld;
            keysDown.Clear();
            keysDown.UnionWith(pendingKeys);
            pendingKeys.Clear();
        }
        internal static void Reset() { pendingHeld = held = down = up = false; pendingKeys.Clear(); keysDown.Clear(); }
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.Objects())
                    if (go.activeInHierarchy && go.tag == "MainCamera")
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 cam = transform.position;
            float h = orthographicSize * 2f, w = h * aspect;
            // The camera is taken as orthographic and unrotated, so perspective and rotation are
            // not applied as Unity would. Example: with a 1920 by 1080 screen and size 5, the
            // screen centre maps to the camera position, and x = 1920 maps 8.89 units to its
            // right.
            return new Vector3(cam.x + (p.x / Screen.width - 0.5f) * w, cam.y + (p.y / Screen.height - 0.5f) * h, cam.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 cam = transform.position;
            float h = orthographicSize * 2f, w = h * aspect;
            return new Vector3(((p.x - cam.x) / w + 0.5f) * Screen.width, ((p.y - cam.y) / h + 0.5f) * Screen.height, p.z - cam.z);
        }
    }

    public enum LogType { Error, Warning, Log }

    public static class Debug
    {
        public static void Log(object message) { Write(message, LogType.Log); }
        public static void LogWarning(object message) { Write(message, LogType.Warning); }
        public static void LogError(object message) { Write(message, LogType.Error); }

        static void Write(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine((type == LogType.Log ? "" : type + ": ") + text);
            Application.RaiseLog(text, type);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        /// <summary>
        /// The stack trace is always passed empty, where Unity may pass one.
        /// </summary>
        internal static void RaiseLog(string text, LogType type) { if (logMessageReceived != null) logMessageReceived(text, "", type); }

        public static string identifier = "com.example.slingshot";
        public static bool isEditor { get { return false; } }

        /// <summary>From the variable GAME_DATA_PATH, else the folder "persistent" in the current
        /// directory.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "persistent");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>What OpenURL and CaptureScreenshot were asked, in order.</summary>
        public static readonly List<string> requests = new List<string>();

        public static void OpenURL(string url) { requests.Add("OpenURL " + url); Debug.Log("[Device] open URL " + url); }
        public static void CaptureScreenshot(string filename)
        {
            requests.Add("CaptureScreenshot " + filename);
            Debug.Log("[Device] capture screenshot " + filename);
        }
        public static void Quit() { Host.quitRequested = true; Debug.Log("[Device] application quit"); }
    }
}
