using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// The player's level results and their conversion from the server's JSON. gameLevelsDic is the one
/// level store of the game: MainData.gameLevelsDic hands on to it.
/// </summary>
public class EncapsulateGameLevels
{
    /// <summary>
    /// 关卡的结果, keyed by the level number as text ("1", "2", ...).
    /// </summary>
    public static Dictionary<string, GameLevels> gameLevelsDic = new Dictionary<string, GameLevels>();

    /// <summary>
    /// Rebuilds the store, in place, from the "gameLevels" array of a reply; a reply without it
    /// leaves the store as it is. Absent fields come through as "" or 0.
    /// </summary>
    public static void createGameLevels(JSONNode jsonNode)
    {
        JSONNode levels = jsonNode["gameLevels"];
        if (levels == null)
        {
            return;
        }
        gameLevelsDic.Clear();
        for (int i = 0; i < levels.Count; i++)
        {
            JSONNode levelNode = levels[i];
            GameLevels gameLevels = new GameLevels();
            gameLevels.id = levelNode["id"].AsInt;
            gameLevels.user_id = levelNode["user_id"].Value;
            gameLevels.level_state = levelNode["level_state"].AsInt;
            gameLevels.level_evaluation = levelNode["level_evaluation"].AsInt;
            gameLevels.level_no = levelNode["level_no"].AsInt;
            gameLevels.item_style = levelNode["item_style"].Value;
            gameLevels.num = levelNode["num"].AsInt;
            gameLevelsDic[gameLevels.level_no.ToString()] = gameLevels;
        }
    }

    /// <summary>
    /// Whether a result is kept for that level.
    /// </summary>
    public static bool hasValue(int levelNo)
    {
        return gameLevelsDic.ContainsKey(levelNo.ToString());
    }

    /// <summary>
    /// The result kept for that level, or null.
    /// </summary>
    public static GameLevels getValue(int levelNo)
    {
        GameLevels gameLevels;
        gameLevelsDic.TryGetValue(levelNo.ToString(), out gameLevels);
        return gameLevels;
    }
}
