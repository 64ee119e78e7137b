/*
 * Holds game-wide tuning constants and mutable static state shared across scripts. Being static,
 * the values last between scenes until something changes them. init resets per-run fields here and
 * in several other classes' statics. It leaves isLogin, isNewPlayer, currentBubble, playMode and
 * the turntable fields untouched, so those carry over between runs.
 */
using UnityEngine;
using System.Collections.Generic;
public class GameData
{
    public const int levelLength = 2000;//每关的宽度

    public const int passLevelScore = 80000;//达到关数升级而通关的分数以及获得至高无上的分数

    public const int rainBowRewardScore = 10000;//得到彩虹分奖励的分数

    public const int init_strength = 100;

	public const int through_str = 10;//通关后达到需要的体力
	
	public const int endless_str = 20;//无尽达到需要的体力

    public const int unlock_price = 100;

    public const int appearRewardBoxScore = 3000;//出现每关的礼物的分数

    public const int init_level = 30;//全通关的关卡数，各个为者可是这个数据获得主角或跳转到设置关卡数时的最后一个关卡

    /// <summary>
    /// readonly only stops the field from being reassigned; the six elements can still be changed.
    /// </summary>
    public readonly static int[] levels = { -1, -2,  -3, 1,10,  20 };

    public static ScoreStatis scoreStatis;
    public static bool gameModelLimit = false;
    public static string playMode = "";
    public static int currentGameLevel = 0;
    public static float passLevelPercent = 1;//通关百分比
    public static int currentBg = -1;
    /// <summary>
	/// 当前的关卡
	/// </summary>
    public static int level = 1;
    /// <summary>
	/// -1为通关，0没有通关
	/// </summary>
    public static int isSuccessLevel = 0;

    public static bool getReward = false;
    /// <summary>
	/// 当关卡
	/// </summary>
    public static int cacheSuccessLevel = 1;
    public static Dictionary<int, int> currentFormation = new Dictionary<int, int>();//当出场的鱼Key鱼类，数量Value
    public static Dictionary<int, int> currentEatNum = new Dictionary<int, int>();//当吃的鱼，Key鱼类，数量Value

    public static bool lastFormation = false;//是否为最后一组
    public static int lastFormationGroup = -1;
    public static bool hasBox = false;//关卡含宝箱

    public static bool isAllClear = false;//是否为全通关

    public static int evaluation = 0;//评价，1，2，3颗星

    public static bool isNewPlayer = true;//新玩家
    public static bool isDoubleHp = false;//血量加倍
    /// <summary>
    /// Unity's integer Random.Range excludes the maximum, so this is 1 to 5, drawn once at class
    /// initialization; init does not redraw it.
    /// </summary>
    public static int eatedStarStyleI = Random.Range(1, 6);
    public static int currentBubble = 0;    //选择的气泡，0为初始泡.
    public static bool isPassiveSkill = true;//是否有技能选择泡
    /// <summary>
    /// Starts at endless_str (20), and init restores that value, so any change lasts only until the
    /// next init.
    /// </summary>
    public static int revive_price = endless_str;

    public static bool isLogin = false;

    public static bool isNotice=false;

    public static string cacheGiftJson = "";

    public static bool isActivity = false;

    public static int getRewardBoxCount = 0;

    /// <summary>
    /// Every step is a plain assignment, so their order carries no meaning; level and
    /// cacheSuccessLevel go back to 1 and isSuccessLevel to 0.
    /// </summary>
    public static void init()
    {
        getRewardBoxCount = 0;
        revive_price = GameData.endless_str;
        GameData.currentBg = -1;
        GameData.isSuccessLevel = 0;
        GameData.evaluation = 0;
        GameData.cacheSuccessLevel = 1;
        GameMain.isUseReturnBtn = false;
        GameData.getReward = false;

        GameData.hasBox = false;
        // New dictionaries replace the old ones instead of clearing them, so code still holding a
        // previous dictionary keeps seeing that run's counts.
        GameData.currentFormation = new Dictionary<int, int>();
        GameData.currentEatNum = new Dictionary<int, int>();
        GameData.lastFormation = false;
        GameData.lastFormationGroup = -1;
        GameData.isDoubleHp = false;
        WaveBackground.starStyle = 1;
        InGameStatisScript.moveDistance = 0;
        InGameStatisScript.currentScore = 0;
        BotColliderCtrl.groupIsMiss = false;

        BuffData.isDoubleScore = false;
        BuffData.isLucky = false;
        BuffData.isLow = false;

        GameData.isPassiveSkill = true;
        GameData.isAllClear = false;

        GameData.level = 1;

    }

    public static bool toPaying = false;
    public static SimpleJSON.JSONNode turnTableJsonNode=null;
    public static List<int> turnTableIndexs=new List<int>();
}
