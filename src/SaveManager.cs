/*
 * Keeps the player's profile, currency, settings, season and development-mode values as public
 * fields and mirrors them into Unity PlayerPrefs. Awake publishes the component as the static
 * Instance and loads the persisted fields, using each field's current value as the default when
 * its key is missing. Most Save methods write the new value to the field and to its PlayerPrefs
 * key in one step, so the two stay equal after the call. SaveKillCount adds to the total instead
 * of replacing it, and SaveLoginTime writes only PlayerPrefs. Other code reads the fields through
 * Instance and must use the Save methods for a change to persist.
 */
using System;
using UnityEngine;

public class SaveManager : MonoBehaviour
{
    //玩家皮肤1-10 废弃 用playerCarID
    [Header("玩家皮肤1-10（废弃，用playerCarID）")]
    public int playerSkin = 1;
    //玩家车id
    [Header("玩家车id")]
    public int playerCarID = 1;
    //玩家已解锁车id
    [Header("玩家已解锁车id，逗号间隔")]
    public string playerUnlockCar = "";
    //玩家等级
    [Header("玩家等级")]
    public int playerLevel = 1;
    //玩家名字
    [Header("玩家名字")]
    public string playerName = "";
    //玩家uid
    [Header("玩家uid")]
    public string uid = "";
    //玩家游戏最后一天登录时间
    public string loginTime = "";
    //禁用震动
    [Header("禁用震动")]
    public bool disableShake;
    //场景索引
    [Header("场景索引")]
    public int scenesIndex;
    //总杀敌数
    [Header("总杀敌数")]
    public int killCount;
    //金币总数
    [Header("金币总数")]
    public int coinCount;
    [HideInInspector]
    public int coinChangeValue;
    //Money总数
    [Header("Money总数")]
    public int moneyCount;
    //Debug动态指定服务器地址
    [HideInInspector]
    public string debugProxyAddress = "";
    //赛季开关
    [HideInInspector]
    public int seasonSwitch = 1;
    //玩家赛季队伍，1是好人，2是mobster
    [HideInInspector]
    public int seasonPlayerTeam;
    //玩家赛季总比赛场次
    [HideInInspector]
    public int seasonPlayerTotalGames;
    //玩家赛季当天比赛场次
    [HideInInspector]
    public int seasonPlayerTodayGames;
    //玩家赛季当天总积分
    [HideInInspector]
    public int seasonPlayerScore;
    //玩家赛季当天警察积分
    [HideInInspector]
    public int seasonCopScore;
    //玩家赛季当天Mobster积分
    [HideInInspector]
    public int seasonMobsterScore;
    //玩家上次去赛季游戏时间
    [HideInInspector]
    public int seasonLastPlayTime;
    //玩家上次赛季去游戏最终名次
    [HideInInspector]
    public int seasonLastResult;
    //玩家上次赛季去游戏队伍
    [HideInInspector]
    public int seasonLastTeam;
    //玩家上次赛季当天总比赛场数
    [HideInInspector]
    public int seasonLastPlayerGames;
    //玩家上次赛季当天总积分
    [HideInInspector]
    public int seasonLastPlayerScore;
    //玩家存储上次赛季积分的时间
    [HideInInspector]
    public int seasonLastUpdateScoreTime;
    //玩家是否可以显示上个赛季UI
    [HideInInspector]
    public int seasonShowLastSeason;

    //上次赛季比赛时间
    [HideInInspector]
    public string seasonLastTime;

    //开发模式发动机解锁等级
    [HideInInspector]
    public int devEngineLevel = 1;
    //开发模式轮胎等级
    [HideInInspector]
    public int devTireLevel = 1;
    //开发模式装甲等级
    [HideInInspector]
    public int devArmorLevel = 1;
    
    /// <summary>
    /// Assigned in Awake, so it is null until this component's Awake has run; with more than one
    /// SaveManager, the last one to wake replaces the earlier one.
    /// </summary>
    public static SaveManager Instance { get; private set; }  //将一个类设置为单例  

    private void Awake()
    {
        Instance = this;
        
        // Each read passes the field's current value (its initializer or Inspector value) as the
        // default, so a key that was never saved leaves the field unchanged.
        debugProxyAddress = PlayerPrefs.GetString("debugProxyAddress", debugProxyAddress);
        // The key spelling differs from the field name and must stay exactly as written here and
        // in SavePlayerSkin, or values saved earlier are no longer found; playerLevel likewise
        // uses the key playerCarLevel.
        playerSkin = PlayerPrefs.GetInt("palyerCarSkin", playerSkin);
        playerLevel = PlayerPrefs.GetInt("playerCarLevel", playerLevel);
        playerName = PlayerPrefs.GetString("playerName", playerName);
        // The bool is stored as an int: 1 reads back as true, and any other stored number reads
        // back as false.
        disableShake = PlayerPrefs.GetInt("disableShake", disableShake ? 1 : 0) == 1 ? true : false;
        scenesIndex = PlayerPrefs.GetInt("scenesIndex", scenesIndex);
        
        // Only the loaded field is reset; the stored key keeps its value until SaveScenesIndex
        // writes again. A stored 15 loads as 0, a stored 14 stays 14, and negative values are not
        // changed here.
        if (scenesIndex > 14) //超过默认地图的
        {
            scenesIndex = 0;
        }
        killCount = PlayerPrefs.GetInt("killCount", killCount);
        loginTime = PlayerPrefs.GetString("loginTime", loginTime);
        // On the first run the key is absent and the default is empty, so the current time is
        // stored. SaveLoginTime writes only PlayerPrefs and not the field, which is why the value
        // is read back on the next line.
        if (string.IsNullOrEmpty(loginTime)) //没登录赋值登录时间
        {
            SaveLoginTime();
            loginTime = PlayerPrefs.GetString("loginTime", loginTime);
        }
        coinCount = PlayerPrefs.GetInt("coinCount", coinCount);
        playerCarID = PlayerPrefs.GetInt("playerCarID", playerCarID);
        playerUnlockCar = PlayerPrefs.GetString("playerUnlockCar", playerUnlockCar);
        uid = PlayerPrefs.GetString("uid", uid);
        moneyCount = PlayerPrefs.GetInt("moneyCount", moneyCount);

        seasonSwitch = PlayerPrefs.GetInt("seasonSwitch", seasonSwitch);
        seasonPlayerTeam = PlayerPrefs.GetInt("seasonPlayerTeam", seasonPlayerTeam);
        seasonPlayerTotalGames = PlayerPrefs.GetInt("seasonPlayerTotalGames", seasonPlayerTotalGames);
        seasonPlayerTodayGames = PlayerPrefs.GetInt("seasonPlayerTodayGames", seasonPlayerTodayGames);
        seasonPlayerScore = PlayerPrefs.GetInt("seasonPlayerScore", seasonPlayerScore);
        seasonCopScore = PlayerPrefs.GetInt("seasonCopScore", seasonCopScore);
        seasonMobsterScore = PlayerPrefs.GetInt("seasonMobsterScore", seasonMobsterScore);
        seasonLastPlayTime = PlayerPrefs.GetInt("seasonLastPlayTime", seasonLastPlayTime);
        seasonLastResult = PlayerPrefs.GetInt("seasonLastResult", seasonLastResult);
        seasonLastTeam = PlayerPrefs.GetInt("seasonLastTeam", seasonLastTeam);
        seasonLastPlayerGames = PlayerPrefs.GetInt("seasonLastPlayerGames", seasonLastPlayerGames);
        seasonLastPlayerScore = PlayerPrefs.GetInt("seasonLastPlayerScore", seasonLastPlayerScore);
        seasonLastUpdateScoreTime = PlayerPrefs.GetInt("seasonLastUpdateScoreTime", seasonLastUpdateScoreTime);
        seasonShowLastSeason = PlayerPrefs.GetInt("seasonShowLastSeason", seasonShowLastSeason);
        // Holds the culture-formatted text written by SaveSeasonLastTime, so code that parses it
        // back needs the same culture.
        seasonLastTime = PlayerPrefs.GetString("seasonLastTime",seasonLastTime);
        
        devEngineLevel = PlayerPrefs.GetInt("devEngineLevel", devEngineLevel);
        devTireLevel = PlayerPrefs.GetInt("devTireLevel", devTireLevel);
        devArmorLevel = PlayerPrefs.GetInt("devArmorLevel", devArmorLevel);
    }

    //存储DEBUG代理地址
    public void SaveDebugProxyAddress(string value)
    {
        debugProxyAddress = value;
        // PlayerPrefs.SetString only updates Unity's in-memory preferences; they reach disk on
        // PlayerPrefs.Save or a normal application quit, and none of the methods here call Save.
        PlayerPrefs.SetString("debugProxyAddress", debugProxyAddress);
    }

    //存储玩家车皮肤
    public void SavePlayerSkin(int value)
    {
        playerSkin = value;
        // Must use the same key as the load in Awake; the two change together.
        PlayerPrefs.SetInt("palyerCarSkin", playerSkin);
    }

    //存储玩家等级
    public void SavePlayerLevel(int value)
    {
        playerLevel = value;
        PlayerPrefs.SetInt("playerCarLevel", playerLevel);
    }

    //存储玩家名字
    public void SavePlayerName(string value)
    {
        playerName = value;
        PlayerPrefs.SetString("playerName", playerName);
    }

    //存储震动
    public void SaveShake(bool value)
    {
        disableShake = value;
        // Stored as 1 or 0 to match the int read in Awake.
        PlayerPrefs.SetInt("disableShake", disableShake ? 1 : 0);
    }

    //存储场景
    public void SaveScenesIndex(int value)
    {
        // Any value is stored as given; a value above 14 is replaced by 0 the next time Awake
        // loads it.
        scenesIndex = value;
        PlayerPrefs.SetInt("scenesIndex", scenesIndex);
    }

    //存储击杀数量
    public void SaveKillCount(int value)
    {
        // Adds to the running total instead of replacing it, so callers pass the kills gained
        // since the last call. Example: with killCount at 10, SaveKillCount(3) stores 13.
        killCount += value;
        PlayerPrefs.SetInt("killCount", killCount);
    }

    //存储最后一天登录时间
    public void SaveLoginTime()
    {
        // The loginTime field keeps its old value until it is read again, as Awake does.
        // DateTime.Now.ToString() gives local time in the current culture's format.
        PlayerPrefs.SetString("loginTime", DateTime.Now.ToString());
    }

    //存储金币数量
    public void SaveCoinCount(int value)
    {
        // Replaces the total rather than adding to it, so callers pass the new balance.
        coinCount = value;
        PlayerPrefs.SetInt("coinCount", coinCount);
    }

    //存储玩家车
    public void SavePlayerCarID(int value)
    {
        playerCarID = value;
        PlayerPrefs.SetInt("playerCarID", playerCarID);
    }

    //存储玩家已解锁id
    public void SavePlayerUnlockCar(string value)
    {
        // Per the field's header the value is a comma-separated id list; the whole string is
        // replaced, so callers must include ids already unlocked.
        playerUnlockCar = value;
        PlayerPrefs.SetString("playerUnlockCar", playerUnlockCar);
    }
    
    //存储玩家uid
    public void SaveUid(string value)
    {
        uid = value;
        PlayerPrefs.SetString("uid", uid);
    }

    //存储Money数量
    public void SaveMoneyCount(int value)
    {
        moneyCount = value;
        PlayerPrefs.SetInt("moneyCount", moneyCount);
    }
    
    
    //存储赛季开关
    public void SaveSeasonSwitch(int value)
    {
        seasonSwitch = value;
        PlayerPrefs.SetInt("seasonSwitch", seasonSwitch);
    }
    
    //存储赛季玩家队伍
    public void SaveSeasonPlayerTeam(int value)
    {
        seasonPlayerTeam = value;
        PlayerPrefs.SetInt("seasonPlayerTeam", seasonPlayerTeam);
    }
    
    //存储赛季玩家总比赛场次
    public void SaveSeasonPlayerTotalGames(int value)
    {
        seasonPlayerTotalGames = value;
        PlayerPrefs.SetInt("seasonPlayerTotalGames", seasonPlayerTotalGames);
    }
    
    //存储赛季玩家当天比赛场次
    public void SaveSeasonPlayerTodayGames(int value)
    {
        seasonPlayerTodayGames = value;
        PlayerPrefs.SetInt("seasonPlayerTodayGames", seasonPlayerTodayGames);
    }
    
    //存储赛季玩家总积分
    public void SaveSeasonPlayerScore(int value)
    {
        seasonPlayerScore = value;
        PlayerPrefs.SetInt("seasonPlayerScore", seasonPlayerScore);
    }
    
    //存储赛季玩家警察积分
    public void SaveSeasonCopScore(int value)
    {
        seasonCopScore = value;
        PlayerPrefs.SetInt("seasonCopScore", seasonCopScore);
    }
    
    //存储赛季玩家Mobster积分
    public void SaveSeasonMobsterScore(int value)
    {
        seasonMobsterScore = value;
        PlayerPrefs.SetInt("seasonMobsterScore", seasonMobsterScore);
    }
    
    //存储玩家上次去赛季游戏时间
    public void SaveSeasonLastPlayTime(int value)
    {
        seasonLastPlayTime = value;
        PlayerPrefs.SetInt("seasonLastPlayTime", seasonLastPlayTime);
    }
    
    //存储玩家上次赛季去游戏最终名次
    public void SaveSeasonLastResult(int value)
    {
        seasonLastResult = value;
        PlayerPrefs.SetInt("seasonLastResult", seasonLastResult);
    }
    
    //存储玩家游戏队伍
    public void SaveSeasonLastTeam(int value)
    {
        seasonLastTeam = value;
        PlayerPrefs.SetInt("seasonLastTeam", seasonLastTeam);
    }
    
    //存储玩家上次游戏总比赛场数
    public void SaveSeasonLastPlayerGames(int value)
    {
        seasonLastPlayerGames = value;
        PlayerPrefs.SetInt("seasonLastPlayerGames", seasonLastPlayerGames);
    }
    
    //存储玩家上次游戏总积分
    public void SaveSeasonLastPlayerScore(int value)
    {
        seasonLastPlayerScore = value;
        PlayerPrefs.SetInt("seasonLastPlayerScore", seasonLastPlayerScore);
    }
    
    //存储玩家存储上次赛季积分的时间
    public void SaveSeasonLastUpdateScoreTime(int value)
    {
        seasonLastUpdateScoreTime = value;
        PlayerPrefs.SetInt("seasonLastUpdateScoreTime", seasonLastUpdateScoreTime);
    }
    
    //存储玩家是否可以显示上个赛季UI
    public void SaveSeasonShowLastSeason(int value)
    {
        seasonShowLastSeason = value;
        PlayerPrefs.SetInt("seasonShowLastSeason", seasonShowLastSeason);
    }

    /// <summary>
    /// Development-mode levels are persisted like the others and loaded in Awake with a default of
    /// 1.
    /// </summary>
    public void SaveDevEngineLevel(int value)
    {
        devEngineLevel = value;
        PlayerPrefs.SetInt("devEngineLevel", devEngineLevel);
    }

    public void SaveDevTireLevel(int value)
    {
        devTireLevel = value;
        PlayerPrefs.SetInt("devTireLevel", devTireLevel);
    }

    public void SaveDevArmorLevel(int value)
    {
        devArmorLevel = value;
        PlayerPrefs.SetInt("devArmorLevel", devArmorLevel);
    }

    //存储上次赛季比赛时间
    public void SaveSeasonLastTime(DateTime value)
    {
        // Convert.ToString on a DateTime uses the current culture, so the stored text may not
        // parse back under a different culture setting.
        seasonLastTime = Convert.ToString(value);
        Debug.Log("存储上次比赛时间");
        PlayerPrefs.SetString("seasonLastTime", seasonLastTime);
    }
}
