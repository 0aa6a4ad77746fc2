/*
 * Schedules a repeating and a one-time local notification through LocalNotification, each under
 * its own fixed ID. Every request cancels the earlier notification with that ID first, so repeated
 * calls replace rather than stack, then waits one second before sending.
 */
using UnityEngine;
using System.Collections;

public class NotificationManager : MonoBehaviour
{
    /// <summary>
    /// Seconds in a day; a 7 day request becomes 604800.
    /// </summary>
    public const int dayTime = 86400;
    const int notificationIDRepeat = 21879697;
    const int notificationIDOneTime = 34927158;
    public string notificationTitle;
    public string notificationMessage;
    public Color32 notificationBGColor;

    public void NotificationRepeatDay(int day)
    {
        StartCoroutine(IENotificationRepeat(day * dayTime));
    }

    public void NotificationOneTimeDay(int day)
    {
        StartCoroutine(IENotificationOneTime(day * dayTime));
    }

    /// <summary>
    /// Short delays of 10 and 15 for trying the notifications out.
    /// </summary>
    public void TestNotification1()
    {
        StartCoroutine(IENotificationRepeat(10));
    }

    public void TestNotification2()
    {
        StartCoroutine(IENotificationOneTime(15));
    }

    IEnumerator IENotificationRepeat(long repeatTime)
    {
        ClearOldRepeatNotification();

        yield return new WaitForSeconds(1);

        // The same value serves as the first delay and the repeat interval.
        LocalNotification.SendRepeatingNotification(notificationIDRepeat, repeatTime,
            repeatTime, notificationTitle, notificationMessage,
            notificationBGColor, false, true, true,
            string.Empty);
    }

    IEnumerator IENotificationOneTime(long delayTime)
    {
        ClearOldOneTimeNotification();

        yield return new WaitForSeconds(1);

        LocalNotification.SendNotification(notificationIDOneTime, delayTime, notificationTitle,
            notificationMessage, notificationBGColor, false, true, true, string.Empty,
            LocalNotification.NotificationExecuteMode.ExactAndAllowWhileIdle);

    }

    void ClearOldRepeatNotification()
    {
        LocalNotification.CancelNotification(notificationIDRepeat);
    }

    void ClearOldOneTimeNotification()
    {
        LocalNotification.CancelNotification(notificationIDOneTime);
    }
}
