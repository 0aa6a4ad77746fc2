// Stand-in for the Android local notification plug-in, written for this project. It keeps the
// notifications that the device would show (id, delay, repeat, title, message) and logs them.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
    public enum NotificationExecuteMode { ExactAndAllowWhileIdle = 2 }

    public class Pending
    {
        public int id;
        public long delay, repeat;
        public string title, message;
    }

    /// <summary>The scheduled notifications, by id.</summary>
    public static readonly Dictionary<int, Pending> pending = new Dictionary<int, Pending>();

    public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor,
        bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode executeMode)
    {
        pending[id] = new Pending { id = id, delay = delay, title = title, message = message };
        Debug.Log("[Notification] " + id + " in " + delay + " s: " + title + " - " + message);
    }

    public static void SendRepeatingNotification(int id, long delay, long timeout, string title, string message, Color32 bgColor,
        bool sound, bool vibrate, bool lights, string bigIcon)
    {
        pending[id] = new Pending { id = id, delay = delay, repeat = timeout, title = title, message = message };
        Debug.Log("[Notification] " + id + " in " + delay + " s, every " + timeout + " s: " + title + " - " + message);
    }

    public static void CancelNotification(int id)
    {
        pending.Remove(id);
        Debug.Log("[Notification] cancel " + id);
    }
}
