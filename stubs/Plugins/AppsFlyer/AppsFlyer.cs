// Stand-in for the AppsFlyer attribution SDK. A plain stand-in: events are only logged, nothing is
// sent anywhere.
using System.Collections.Generic;
using UnityEngine;

public static class AppsFlyer
{
    /// <summary>
    /// Logs the event name and its values.
    /// </summary>
    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        List<string> pairs = new List<string>();
        if (eventValues != null)
        {
            foreach (KeyValuePair<string, string> pair in eventValues)
            {
                pairs.Add(pair.Key + "=" + pair.Value);
            }
        }
        Debug.Log("AppsFlyer: " + eventName + " {" + string.Join(", ", pairs) + "}");
    }
}
