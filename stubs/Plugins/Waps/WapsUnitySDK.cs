// Stand-in for the Waps (万普) ad SDK. A plain stand-in, not the SDK: no ads are loaded or shown,
// the calls are only logged.
using UnityEngine;

public static class WapsUnitySDK
{
    /// <summary>Logs the start-up call that would connect the ad SDK.</summary>
    public static void init()
    {
        Debug.Log("WapsUnitySDK: init");
    }
}
