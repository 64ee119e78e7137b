using System.Collections.Generic;
using LitJson;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// The game's data proxy, registered under "gamedata_proxy" (ProxyType.GAMEDATA_PROXY): the user,
/// the items, the level results and the stage. userItemsDic and gameLevelsDic hand on to the stores
/// of EncapsulateUserItems and EncapsulateGameLevels, so there is one of each.
/// </summary>
public class MainData : Proxy
{
    public User user;

    public PlayerStage PlayerStage;

    /// <summary>
    /// Starts with no items and no level results.
    /// </summary>
    public MainData() : base(ProxyType.GAMEDATA_PROXY)
    {
        userItemsDic = new Dictionary<string, UserItems>();
        gameLevelsDic = new Dictionary<string, GameLevels>();
    }

    /// <summary>
    /// 玩家的物品, keyed by item_style. Setting null leaves an empty store.
    /// </summary>
    public Dictionary<string, UserItems> userItemsDic
    {
        get { return EncapsulateUserItems.userItemsDic; }
        set { EncapsulateUserItems.userItemsDic = value ?? new Dictionary<string, UserItems>(); }
    }

    /// <summary>
    /// 关卡的结果, keyed by the level number as text. Setting null leaves an empty store.
    /// </summary>
    public Dictionary<string, GameLevels> gameLevelsDic
    {
        get { return EncapsulateGameLevels.gameLevelsDic; }
        set { EncapsulateGameLevels.gameLevelsDic = value ?? new Dictionary<string, GameLevels>(); }
    }

    /// <summary>
    /// Takes a server reply's user into the one user that the panels hold: only the balances the
    /// server keeps, diamonds and tickets, are copied, and the user is saved. Answers the one user.
    /// </summary>
    public User takeBalances(User reply)
    {
        user.diamonds = reply.diamonds;
        user.tickets = reply.tickets;
        PlayerPrefs.SetString("user", JsonMapper.ToJson(user));
        return user;
    }

    /// <summary>
    /// Saves everything with LitJson under the PlayerPrefs keys that WeicomeScript.userTryPlay reads
    /// back with JsonMapper.ToObject: "user", "userItems", "gameLevels" and "playerStage".
    /// </summary>
    public void persistence()
    {
        PlayerPrefs.SetString("user", JsonMapper.ToJson(user));
        PlayerPrefs.SetString("userItems", JsonMapper.ToJson(userItemsDic));
        PlayerPrefs.SetString("gameLevels", JsonMapper.ToJson(gameLevelsDic));
        PlayerPrefs.SetString("playerStage", JsonMapper.ToJson(PlayerStage));
    }
}
