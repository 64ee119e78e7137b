// Stand-in for the game's Android bridge (TestAndroidBridge). A plain stand-in for the device: it
// logs and returns plain values; no notification is scheduled.
using UnityEngine;

public static class TestAndroidBridge
{
    /// <summary>
    /// Only logs.
    /// </summary>
    public static void callAndroid()
    {
        Debug.Log("TestAndroidBridge: callAndroid");
    }

    /// <summary>
    /// What the Android side would report; a fixed text here.
    /// </summary>
    public static string AndroidData()
    {
        return "no android device";
    }

    /// <summary>
    /// Logs the notification instead of scheduling it: seconds after midnight, title, text, and
    /// whether it repeats daily.
    /// </summary>
    public static void androidNotification(int secondsOfDay, string title, string message, bool isRepeatDay)
    {
        Debug.Log("TestAndroidBridge: notification at " + secondsOfDay + " s \"" + title + "\": " + message + (isRepeatDay ? " (daily)" : ""));
    }
}
