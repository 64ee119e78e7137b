/*
 * Reads the "gameVersion" object of a parsed response into the static gameVersion, replacing any
 * earlier value; version_no is never set, and holiday_type maps to holidayType.
 */
using SimpleJSON;

public class EncapsulateGameVersion
{

    public static GameVersion gameVersion;

    public static void encapsulate(JSONNode jsonNode)
    {
        jsonNode = jsonNode["gameVersion"];
        gameVersion = new GameVersion
        {
            version_info = jsonNode["version_info"].Value,
            version_name = jsonNode["version_name"].Value,
            img_url = jsonNode["img_url"].Value,
            url = jsonNode["url"].Value,
            holidayType = jsonNode["holiday_type"].Value
        };
    }
}
