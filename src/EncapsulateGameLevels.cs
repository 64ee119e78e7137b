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
            JSONNode temp = levels[i];
            GameLevels gameLevels = new GameLevels();
            gameLevels.id = temp["id"].AsInt;
            gameLevels.user_id = temp["user_id"].Value;
            gameLevels.level_state = temp["level_state"].AsInt;
            gameLevels.level_evaluation = temp["level_evaluation"].AsInt;
            gameLevels.level_no = temp["level_no"].AsInt;
            gameLevels.item_style = temp["item_style"].Value;
            gameLevels.num = temp["num"].AsInt;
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
