// Stand-in for the game's native iOS bridge (NativeBridge). A plain stand-in for the device: it
// returns fixed plain values and logs; nothing native is called.
using UnityEngine;

public static class NativeBridge
{
    /// <summary>
    /// The device's country as an ISO 3166-1 numeric code; always 840 (United States) here.
    /// </summary>
    public static int GetCountryCode()
    {
        return 840;
    }

    /// <summary>
    /// The advertising id; empty here, as on a device that limits ad tracking.
    /// </summary>
    public static string GetIDFA()
    {
        return "";
    }

    /// <summary>
    /// Only logs the vibration length in milliseconds.
    /// </summary>
    public static void Virbration(int milliseconds)
    {
        Debug.Log("NativeBridge: vibrate " + milliseconds + " ms");
    }

    /// <summary>
    /// Whether the screen has the iPhone X notch; never here.
    /// </summary>
    public static bool ISIphoneX()
    {
        return false;
    }
}
