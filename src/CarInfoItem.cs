using System;
using UnityEngine;

/// <summary>
/// One driver shown on a car: its name above the car, its flag and its kills in the round's report.
/// items holds 60 AI drivers, ids 1 to 60, each name used once, so a level may have up to 60 AI
/// spawn points (GameManager draws a different row for each). Country is an ISO 3166-1 numeric
/// code (840 United States, 156 China, ...), the number the flag sprites under UI/Guoqi/ are named
/// by and the one NativeBridge.GetCountryCode gives for the device; 1000 is the season flag. The
/// player's row is made by PlayerCar and is not in items.
/// </summary>
[Serializable]
public class CarInfoItem
{
    /// <summary>
    /// JSON fields must match the field names exactly, or JsonUtility leaves them at their defaults.
    /// Countries repeat in the same order every 46 rows.
    /// </summary>
    private static string jsonContent = "[{\"id\":1,\"Name\":\"Turbo Tom\",\"Country\":840},{\"id\":2,\"Name\":\"Dragon88\",\"Country\":156},{\"id\":3,\"Name\":\"Sakura\",\"Country\":392},{\"id\":4,\"Name\":\"Nitro Kid\",\"Country\":410},{\"id\":5,\"Name\":\"Blitz\",\"Country\":276},{\"id\":6,\"Name\":\"Road Hog\",\"Country\":250},{\"id\":7,\"Name\":\"Crash Pad\",\"Country\":826},{\"id\":8,\"Name\":\"Vroom\",\"Country\":380},{\"id\":9,\"Name\":\"Rusty\",\"Country\":724},{\"id\":10,\"Name\":\"Bumper Bob\",\"Country\":643},{\"id\":11,\"Name\":\"Skid Mark\",\"Country\":76},{\"id\":12,\"Name\":\"Redline\",\"Country\":484},{\"id\":13,\"Name\":\"Gearhead\",\"Country\":124},{\"id\":14,\"Name\":\"Piston\",\"Country\":36},{\"id\":15,\"Name\":\"Hot Rod\",\"Country\":356},{\"id\":16,\"Name\":\"Drifter\",\"Country\":360},{\"id\":17,\"Name\":\"Zoom Zoom\",\"Country\":764},{\"id\":18,\"Name\":\"Chrome\",\"Country\":704},{\"id\":19,\"Name\":\"Axel\",\"Country\":608},{\"id\":20,\"Name\":\"Dash\",\"Country\":458},{\"id\":21,\"Name\":\"Speedy\",\"Country\":702},{\"id\":22,\"Name\":\"Tank\",\"Country\":158},{\"id\":23,\"Name\":\"Boomer\",\"Country\":344},{\"id\":24,\"Name\":\"Rocket\",\"Country\":792},{\"id\":25,\"Name\":\"Wheelie\",\"Country\":528},{\"id\":26,\"Name\":\"Burnout\",\"Country\":752},{\"id\":27,\"Name\":\"Mad Max\",\"Country\":578},{\"id\":28,\"Name\":\"Sparky\",\"Country\":616},{\"id\":29,\"Name\":\"Thunder\",\"Country\":32},{\"id\":30,\"Name\":\"Comet\",\"Country\":710},{\"id\":31,\"Name\":\"Viper\",\"Country\":818},{\"id\":32,\"Name\":\"Cobra\",\"Country\":682},{\"id\":33,\"Name\":\"Falcon\",\"Country\":784},{\"id\":34,\"Name\":\"Panda\",\"Country\":554},{\"id\":35,\"Name\":\"Ninja\",\"Country\":620},{\"id\":36,\"Name\":\"Tiger\",\"Country\":56},{\"id\":37,\"Name\":\"Shadow\",\"Country\":756},{\"id\":38,\"Name\":\"Ghost\",\"Country\":40},{\"id\":39,\"Name\":\"Blaze\",\"Country\":208},{\"id\":40,\"Name\":\"Storm\",\"Country\":246},{\"id\":41,\"Name\":\"Bolt\",\"Country\":372},{\"id\":42,\"Name\":\"Flash\",\"Country\":300},{\"id\":43,\"Name\":\"Hurricane\",\"Country\":804},{\"id\":44,\"Name\":\"Jet\",\"Country\":152},{\"id\":45,\"Name\":\"Lucky\",\"Country\":170},{\"id\":46,\"Name\":\"Maverick\",\"Country\":604},{\"id\":47,\"Name\":\"Nova\",\"Country\":840},{\"id\":48,\"Name\":\"Orbit\",\"Country\":156},{\"id\":49,\"Name\":\"Pixel\",\"Country\":392},{\"id\":50,\"Name\":\"Quake\",\"Country\":410},{\"id\":51,\"Name\":\"Rebel\",\"Country\":276},{\"id\":52,\"Name\":\"Sonic\",\"Country\":250},{\"id\":53,\"Name\":\"Titan\",\"Country\":826},{\"id\":54,\"Name\":\"Ultra\",\"Country\":380},{\"id\":55,\"Name\":\"Vortex\",\"Country\":724},{\"id\":56,\"Name\":\"Wolf\",\"Country\":643},{\"id\":57,\"Name\":\"Xeno\",\"Country\":76},{\"id\":58,\"Name\":\"Yeti\",\"Country\":484},{\"id\":59,\"Name\":\"Zephyr\",\"Country\":124},{\"id\":60,\"Name\":\"Ace\",\"Country\":36}]";

    /// <summary>
    /// Stays null until LoadJson runs. The rows are shared: every round draws from the same
    /// objects and resets killed on the ones it uses.
    /// </summary>
    public static CarInfoItem[] items = null;

    [SerializeField]
    public int id;

    [SerializeField]
    public string Name;

    [SerializeField]
    public int Country;

    /// <summary>
    /// True only on the player's own row.
    /// </summary>
    [NonSerialized]
    public bool isPlayer;

    /// <summary>
    /// When killed last rose (Car writes it with killed), so that of two drivers with the same kills
    /// the one who got there first ranks higher. DateTime.MinValue until the first kill.
    /// </summary>
    [NonSerialized]
    public DateTime lastUpdateKillTime = DateTime.MinValue;

    /// <summary>
    /// Cars knocked out this round.
    /// </summary>
    [NonSerialized]
    public int killed;

    public static void LoadJson()
    {
        // Parses only once; later calls keep the existing array.
        if (items != null)
        {
            return;
        }
        // JsonUtility cannot read a top-level array, so the array is wrapped as {"Items":[...]} to
        // match Wrapper.
        items = FromJson<CarInfoItem>("{\"Items\":" + jsonContent + "}");
    }

    public static T[] FromJson<T>(string json)
    {
        return JsonUtility.FromJson<Wrapper<T>>(json).Items;
    }

    /// <summary>
    /// Returns null for an unknown id or before LoadJson.
    /// </summary>
    public static CarInfoItem GetCarInfoItem(int id)
    {
        if (items == null)
        {
            return null;
        }
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].id == id)
            {
                return items[i];
            }
        }
        return null;
    }

    [Serializable]
    private class Wrapper<T>
    {
        public T[] Items;
    }
}
