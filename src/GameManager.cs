/*
 * Runs the match lifecycle as a chain of coroutines: waiting, readying, playing, ending and
 * result, then an optional interstitial ad, after which the chain starts itself again. Every phase
 * change goes through UpdateGameState, which rebuilds the level scene on entering Waiting and then
 * passes the state to UIManager. CreateScene instantiates a level prefab, attaches a new
 * CarsController and spawns AI and player cars at marker transforms, using fixed team models when
 * gameMode is Season. Victory, kills, rank and lives are all read from that current
 * CarsController, so they only make sense once a scene exists. The season methods keep weekly team
 * scores and player progress in SaveManager and wipe them when the last season game falls outside
 * the current week.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using UnityEngine;


/// <summary>
/// Phases of a round, stored by UpdateGameState in the order GameLoop runs them; Victory is only
/// entered on a win outside season mode.
/// </summary>
public enum GameState
{
    GameStateWaiting,
    GameStateReadying,
    GameStatePlaying,
    GameStateEnding,
    GameStateVictory,
    GameStateResult,
    GameStateNone
}

/// <summary>
/// Only the Season value changes behaviour here: it selects the fixed season scene and team cars,
/// and every other value takes the normal path.
/// </summary>
public enum GameMode
{
    GameModeNormal,
    GameModeSeason,
    GameModeArena1,
    GameModeInfinity
}

/// <summary>
/// Awake stores this component in the static Instance, which UI and other managers use to reach the
/// round flow.
/// </summary>
public class GameManager : MonoBehaviour
{

    /// <summary>
    /// Indexed by SaveManager.scenesIndex or GameConfig.seasonScenesIndex; each prefab needs
    /// children named Map, AiCars and PlayerTemp, because CreateScene and the spawn methods look
    /// them up by name.
    /// </summary>
    [Header("关卡")]
    public GameObject[] levelScenes;

    [Header("ai车")]
    public GameObject aiCarPrefab;

    [Header("玩家车")]
    public GameObject playerCarPrefab;

    /// <summary>
    /// Turned on for the three-second victory pause in RoundEnding and turned off again when
    /// RoundResult begins.
    /// </summary>
    [Header("胜利相机")]
    public GameObject victoryCm;

    [Header("地图每秒缩小的比例")]
    public float mapScaleRate = 0.01f;

    [Header("地图缩小竞技场/普通模式的倍数")]
    public float arenaMapScaleRateAdd = 2;

    [Header("地图最小比例.基于初始比例")]
    public Vector3 mapMinScale = new Vector3(0.3f, 1, 0.3f);

    [Header("推送内容")]
    public string pushContent;

    /// <summary>
    /// Zero means not yet known; RoundReadying asks NativeBridge each round until a non-zero code
    /// is stored.
    /// </summary>
    [Header("玩家国家代码")]
    public int PlayerCountryCode = 0;

    [Header("本地广告配置：Banner")]
    public string bannerAd;

    [Header("灯光")]
    public GameObject lightObj;

    [Header("本地广告配置：插屏")]
    public string screenAd;

    /// <summary>
    /// 游戏状态
    /// </summary>
    [HideInInspector]
    public GameState gameState;

    /// <summary>
    /// 游戏模式
    /// </summary>
    [HideInInspector]
    public GameMode gameMode = GameMode.GameModeNormal;

    /// <summary>
    /// 关卡场景对象
    /// </summary>
    GameObject scene;

    /// <summary>
    /// 汽车控制管理组件
    /// </summary>
    CarsController carsController;

    /// <summary>
    /// ai生成数量
    /// </summary>
    [Header("AI黄金车最多的数量")]
    public int aiGoldMaxCount = 4;

    /// <summary>
    /// 是否升级玩家等级
    /// </summary>
    bool levelUP = false;

    /// <summary>
    /// 是否升段
    /// </summary>
    bool ladderUP = false;

    /// <summary>
    /// 光辉宣言倒计时
    /// </summary>
    [HideInInspector]
    public int leftTime;

    /// <summary>
    /// 回合时间是否结束
    /// </summary>
    [HideInInspector]
    public bool timeUp = false;

    /// <summary>
    /// One-shot flag: when set, GameLoop skips the interstitial after the current round and clears
    /// the flag.
    /// </summary>
    [HideInInspector]
    public bool dontShowInterstitial = false;

    /// <summary>
    /// 赛季阵营积分 警
    /// </summary>
    [HideInInspector]
    public int seasonCopScore = 0;

    /// <summary>
    /// 赛季阵营积分 匪
    /// </summary>
    [HideInInspector]
    public int seasonMobsterScore = 0;

    /// <summary>
    /// 是否弹出赛季页面
    /// </summary>
    [HideInInspector]
    public bool showSeasonPage = false;

    /// <summary>
    /// 电脑AI的数量
    /// </summary>
    public int AiCount;

    /// <summary>
    /// Set in Awake, so if several GameManagers exist, the one that wakes last is the one others
    /// reach.
    /// </summary>
    public static GameManager Instance
    {
        get;
        private set;
    }

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        // Tables load before GameLoop starts, because StartCoroutine runs GameLoop synchronously
        // up to its first yield, and that first step already builds a scene that reads
        // CarInfoItem.items in GetCarInfo.
        CarInfoItem.LoadJson();
        CarLevelItem.LoadJson();
        CarUnlockItem.LoadJson();

        //找到推送内容
        int messageRoll = UnityEngine.Random.Range(0, 99);
        // The int overload of Random.Range excludes its maximum, so messageRoll is 0 to 98: each
        // of the first three branches covers 25 values and the last covers 75 to 98.
        if (messageRoll < 25)
        {
            pushContent = "Best IO game in 2018! US is the first release country!";
        }else if(messageRoll < 50)
        {
            pushContent = "Car Bumper.io! FIRE UP!";
        }else if (messageRoll < 75)
        {
            pushContent = "Be the best on the stage and win in the Car Bumper.io!";
        }
        else if (messageRoll < 100)
        {
            pushContent = "A fierce battle! Only 1 percent gamers will win!";
        }
        Debug.Log("通知消息：" + pushContent);
        // Hour 20, minute 30, second 0 become an offset of 72000 + 1800 = 73800 seconds inside
        // LocalNotificationManager, repeating daily.
        LocalNotificationManager._inst.SetNotificationMessage(pushContent, 20, 30, 0, true);

        StartCoroutine("GameLoop");

        // These components are added after the first synchronous part of GameLoop has already run,
        // so that first waiting setup cannot depend on them.
        gameObject.AddComponent<AdServer>();
        gameObject.AddComponent<GameServer>();
        gameObject.AddComponent<StatServer>();
    }

    /// <summary>
    /// Each phase is awaited in turn; instead of looping, the method ends by starting a new
    /// GameLoop, so every round runs as a fresh coroutine.
    /// </summary>
    IEnumerator GameLoop()
    {
        yield return StartCoroutine(RoundWaiting());
        // The interstitial is requested once the player leaves the waiting screen and is shown
        // only after the result screen has been dismissed.
        AdsManager.Instance.LoadInterstitialAd(false);
        yield return StartCoroutine(RoundReadying());
        yield return StartCoroutine(RoundPlaying());
        yield return StartCoroutine(RoundEnding());
        yield return StartCoroutine(RoundResult());
        if (dontShowInterstitial)
        {
            dontShowInterstitial = false;
            Debug.Log("本次回合不显示插屏");
        }
        else
        {
            AdsManager.Instance.ShowInterstitialAd();
        }
        // Started by name so DebugReload can stop the running loop with StopCoroutine("GameLoop").
        StartCoroutine("GameLoop");
    }

    /// <summary>
    /// 等待开始回合
    /// </summary>
    IEnumerator RoundWaiting()
    {
        // Both UI flags are cleared before waiting, so a click left over from the last round
        // cannot skip this wait or the result wait in RoundResult.
        UIManager.Instance.hasContinue = false;
        UIManager.Instance.hasReady = false;
        timeUp = false;
        // levelUP is set by RoundEnding on a win whose new level row has upgrade == 1; the alert
        // appears here on the next waiting screen and reads the level that was already saved.
        if (levelUP)
        {
            levelUP = false;
            CarLevelItem levelItem = CarLevelItem.GetCarLevel(SaveManager.Instance.playerLevel);
            UIManager.Instance.ShowAlert("You Reached New Ranking Level!\n" + levelItem.grade);
        }
        // Entering Waiting also rebuilds the scene through UpdateGameState, destroying the
        // previous round's scene first.
        UpdateGameState(GameState.GameStateWaiting);
        if (showSeasonPage)
        {
            showSeasonPage = false;
            UIManager.Instance.GetWaitingUI().SeasonPlayAction();
        }
        while (!UIManager.Instance.hasReady)
        {
            yield return null;
        }
    }

    /// <summary>
    /// The int overload excludes the maximum, so AiCount becomes 2 or 3.
    /// </summary>
    public void Resets()
    {
        AiCount = UnityEngine.Random.Range(2, 4);
    }

    /// <summary>
    /// 游戏准备期间
    /// </summary>
    IEnumerator RoundReadying()
    {
        UpdateGameState(GameState.GameStateReadying);

        //等待获取国家代码
        if (PlayerCountryCode == 0)
        {
            // Only queried while the code is still zero; once a non-zero value is stored, later
            // rounds skip the native call.
            PlayerCountryCode = NativeBridge.GetCountryCode();
        }

        // Cars are started first, then the phase holds for GameConfig.readyingTime seconds before
        // Playing begins.
        carsController.GameBegin();
        yield return new WaitForSeconds(GameConfig.readyingTime);
    }

    /// <summary>
    /// 游戏进行期间
    /// </summary>
    IEnumerator RoundPlaying()
    {
        UpdateGameState(GameState.GameStatePlaying);

        // Wall-clock time is read before and after the polling loop; the absolute difference is
        // rounded to whole seconds, so 83.6 s is reported as "84".
        DateTime gameBeginTime = DateTime.Now;
        // GameOver is polled once per frame; the round ends in the first frame it returns true.
        while (!carsController.GameOver())
        {
            yield return null;
        }

        DateTime endtime = DateTime.Now;
        TimeSpan endTicks = new TimeSpan(endtime.Ticks);
        TimeSpan beginTicks = new TimeSpan(gameBeginTime.Ticks);
        TimeSpan duration = endTicks.Subtract(beginTicks).Duration();

        Dictionary<string, string> eventValues = new Dictionary<string, string>();

        eventValues.Add("duration", Mathf.Round((float)duration.TotalSeconds) + "");
        eventValues.Add("player_win", carsController.Victory() ? "yes" : "no");
        // The kill count is the length of CarsController.killCarInfoList, via GetKillNum.
        eventValues.Add("kill", GetKillNum() + "");

        AppsFlyer.trackRichEvent("GameFinish", eventValues);

    }

    IEnumerator RoundEnding()
    {
        // The next round's scene is chosen here so that the Waiting phase's CreateScene loads it:
        // with two or more levels the draw repeats until it differs from the saved index, so two
        // normal rounds in a row never share a level, and with one level the saved index is kept.
        int sceneIndex = 0;
        if (levelScenes.Length > 1)
        {
            do
            {
                sceneIndex = UnityEngine.Random.Range(0, levelScenes.Length);
            } while (sceneIndex == SaveManager.Instance.scenesIndex);
        }
        else
        {
            sceneIndex = SaveManager.Instance.scenesIndex;
        }
        SaveManager.Instance.SaveScenesIndex(sceneIndex);
        // Season rounds only settle the season reward: no kill count is saved, no level is gained
        // and the Victory state is never entered.
        if (gameMode == GameMode.GameModeSeason)
        {
            SeasonResult();
            yield return null;
        }
        else
        {
            // This round's kills go to SaveKillCount, and the leaderboard then gets
            // SaveManager.killCount as read after that save.
            SaveManager.Instance.SaveKillCount(GetKillNum());

            GameCenterManager.ReportScore(SaveManager.Instance.killCount);

            if (carsController.Victory())
            {
                // The level goes up by one only if a CarLevelItem exists for the next level, so
                // once the table runs out a win changes no level.
                int currentLevel = SaveManager.Instance.playerLevel;
                int newLevel = currentLevel + 1;

                CarLevelItem levelItem = CarLevelItem.GetCarLevel(newLevel);

                if (levelItem != null)
                {
                    ladderUP = true;
                    levelUP = levelItem.upgrade == 1;
                    SaveManager.Instance.SavePlayerLevel(newLevel);
                }

                victoryCm.SetActive(true);
                UpdateGameState(GameState.GameStateVictory);
                // Holds on the victory camera for three seconds before RoundResult turns it off.
                yield return new WaitForSeconds(3.0f);
            }
            else
            {
                yield return null;
            }
        }

    }

    IEnumerator RoundResult()
    {
        // Runs after every round; the victory camera is turned off even when it was never turned
        // on.
        victoryCm.SetActive(false);
        UpdateGameState(GameState.GameStateResult);
        while (!UIManager.Instance.hasContinue)
        {
            yield return null;
        }
        AppsFlyer.trackRichEvent("ContinueClick", new Dictionary<string, string>());
    }

    /// <summary>
    /// 改变游戏记录
    /// </summary>
    void UpdateGameState(GameState state)
    {
        gameState = state;
        // The scene is rebuilt before UIManager hears about Waiting, so UI reacting to that state
        // already sees the new CarsController.
        if (state == GameState.GameStateWaiting)
        {
            CreateScene();
        }
        UIManager.Instance.UpdateGameState(state);
    }

    /// <summary>
    /// 创建赛季比赛场景
    /// </summary>
    public void CreateSeasonScene()
    {
        // Switches to season mode and rebuilds at once, outside GameLoop's order; later
        // CreateScene calls also stay in season mode while gameMode is Season.
        gameMode = GameMode.GameModeSeason;
        CreateScene();
    }

    /// <summary>
    /// 创建场景
    /// </summary>
    void CreateScene()
    {
        // Unity's Destroy takes effect at the end of the frame, so the old and new scene objects
        // both exist until then.
        if (scene != null)
        {
            Destroy(scene);
        }
        int sceneIndex = 0;
        // Season play always uses the fixed season level; every other mode uses the index
        // RoundEnding saved.
        if (gameMode == GameMode.GameModeSeason)
        {
            sceneIndex = GameConfig.seasonScenesIndex;
        }
        else
        {
            sceneIndex = SaveManager.Instance.scenesIndex;
        }
        GameObject levelScene = levelScenes[sceneIndex];


        scene = Instantiate(levelScene);
        scene.transform.localPosition = Vector3.zero;
        // A new CarsController is made for every scene, and all the query methods below read from
        // whichever one is current.
        carsController = scene.AddComponent<CarsController>();
        // 设置地图缩小的根节点
        carsController.mapBox = scene.transform.Find("Map").gameObject;

        // AI cars go into cars first and the player car last, in both modes.
        if (gameMode == GameMode.GameModeSeason)
        {
            CreateSeasonAiCars();
            CreateSeasonPlayerCar();
        }
        else
        {
            CreateAiCars();
            CreatePlayerCar();
        }


    }

    /// <summary>
    /// 创建ai车
    /// </summary>
    void CreateAiCars()
    {
        if (scene == null)
        {
            return;
        }

        Debug.Log("CreateAiCars......");
        // Each child of AiCars is a spawn marker, so the number of AI cars equals that child
        // count.
        Transform aiCarsTranform = scene.transform.Find("AiCars");
        List<Transform> transformList = new List<Transform>();
        List<CarInfoItem> usedCarInfoItem = new List<CarInfoItem>();
        int childCount = aiCarsTranform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform child = aiCarsTranform.GetChild(i);
            // New cars are parented under AiCars next to the markers; because childCount was
            // cached and new children are appended at the end, GetChild(i) still returns only the
            // original markers.
            GameObject aiCar = Instantiate(aiCarPrefab, aiCarsTranform);
            aiCar.SetActive(false);
            aiCar.transform.localPosition = child.localPosition;
            AICar aiCarComponent = aiCar.GetComponent<AICar>();
            aiCarComponent.carsController = carsController;
            // One usedCarInfoItem list is shared across this loop, so no two AI cars in a scene
            // get the same info entry.
            aiCarComponent.carInfoItem = this.GetCarInfo(usedCarInfoItem);
            // The int overload excludes the maximum, so the model ID runs from 1 to carModelCount
            // inclusive; with a count of 5 it is 1 to 5.
            aiCarComponent.carModelID = UnityEngine.Random.Range(1, GameConfig.carModelCount + 1);

            carsController.cars.Add(aiCar);
            transformList.Add(child);
        }
        // Markers are gathered first and destroyed after the loop, so the indexing above stays
        // valid while cars are created.
        foreach (Transform child in transformList)
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// 创建玩家
    /// </summary>
    void CreatePlayerCar()
    {
        if (scene == null)
        {
            return;
        }

        Debug.Log("CreatePlayerCar......");
        // The PlayerTemp marker gives the spawn position; its rotation is kept as defaultRotate
        // rather than applied to the transform, and the marker is then destroyed.
        Transform playerTempTransform = scene.transform.Find("PlayerTemp");
        GameObject playerCar = Instantiate(playerCarPrefab, scene.transform);
        PlayerCar playerCarComponent = playerCar.GetComponent<PlayerCar>();
        playerCarComponent.carsController = carsController;
        playerCarComponent.carModelID = SaveManager.Instance.playerCarID;

        playerCar.transform.localPosition = playerTempTransform.localPosition;
        // Rotation is stored as Euler angles for PlayerCar to use.
        playerCarComponent.defaultRotate = playerTempTransform.rotation.eulerAngles;
        Destroy(playerTempTransform.gameObject);
        carsController.cars.Add(playerCar);
        carsController.playerCar = playerCar;
    }

    /// <summary>
    /// 创建赛季 ai汽车
    /// </summary>
    void CreateSeasonAiCars()
    {
        if (scene == null)
        {
            return;
        }

        Debug.Log("CreateSeasonAiCars......");
        Transform aiCarsTranform = scene.transform.Find("AiCars");
        List<Transform> transformList = new List<Transform>();
        List<CarInfoItem> usedCarInfoItem = new List<CarInfoItem>();
        int childCount = aiCarsTranform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform child = aiCarsTranform.GetChild(i);
            GameObject aiCar = Instantiate(aiCarPrefab, aiCarsTranform);
            aiCar.SetActive(false);
            aiCar.transform.localPosition = child.localPosition;
            AICar aiCarComponent = aiCar.GetComponent<AICar>();
            aiCarComponent.carsController = carsController;
            // Models and roles alternate by marker index instead of being random: when the player
            // is a cop, markers 0, 2, 4 become mobsters and 1, 3 become cops, and in every other
            // case the pattern is reversed.
            aiCarComponent.carInfoItem = this.GetCarInfo(usedCarInfoItem);

            //teamFlag： 赛季玩家所在的阵营  1警察  2匪徒
            //如果是警察，警车在左边
            if(1== SaveManager.Instance.seasonPlayerTeam)
            {
                if (i%2==0)
                {
                    aiCarComponent.carModelID = GameConfig.seasonMobsterCarModel;
                    aiCarComponent.gameSeasonRole = GameSeasonRole.Mobster;
                }
                else
                {
                    aiCarComponent.carModelID = GameConfig.seasonCopCarModel;
                    aiCarComponent.gameSeasonRole = GameSeasonRole.Cop;
                }
            }
            //如果是匪徒，警车在右边
            else
            {
                if (i % 2 == 0)
                {
                    aiCarComponent.carModelID = GameConfig.seasonCopCarModel;
                    aiCarComponent.gameSeasonRole = GameSeasonRole.Cop;
                }
                else
                {
                    aiCarComponent.carModelID = GameConfig.seasonMobsterCarModel;
                    aiCarComponent.gameSeasonRole = GameSeasonRole.Mobster;
                }
            }
            

            carsController.cars.Add(aiCar);
            transformList.Add(child);
        }
        foreach (Transform child in transformList)
        {
            Destroy(child.gameObject);
        }
    }


    /// <summary>
    /// 创建赛季 玩家
    /// </summary>
    void CreateSeasonPlayerCar()
    {
        if (scene == null)
        {
            return;
        }

        Debug.Log("CreateSeasonPlayerCar......");
        Transform playerTempTransform = scene.transform.Find("PlayerTemp");
        GameObject playerCar = Instantiate(playerCarPrefab, scene.transform);
        PlayerCar playerCarComponent = playerCar.GetComponent<PlayerCar>();
        playerCarComponent.carsController = carsController;

        //teamFlag： 赛季玩家所在的阵营  1警察  2匪徒
        if(1== SaveManager.Instance.seasonPlayerTeam)
        {
            // Team 1 gives the cop model and role; any other stored value, including 0, gives the
            // mobster model and role.
            playerCarComponent.carModelID = GameConfig.seasonCopCarModel;
            playerCarComponent.gameSeasonRole = GameSeasonRole.Cop;
        }
        else
        {
            playerCarComponent.carModelID = GameConfig.seasonMobsterCarModel;
            playerCarComponent.gameSeasonRole = GameSeasonRole.Mobster;
        }


        playerCar.transform.localPosition = playerTempTransform.localPosition;
        playerCarComponent.defaultRotate = playerTempTransform.rotation.eulerAngles;
        Destroy(playerTempTransform.gameObject);
        carsController.cars.Add(playerCar);
        carsController.playerCar = playerCar;
    }

    /// <summary>
    /// 得到随机不重复汽车信息对象
    /// </summary>
    private CarInfoItem GetCarInfo(List<CarInfoItem> usedInfo)
    {
        // Draws random entries until one is not in usedInfo, so the number of AiCars markers must
        // not exceed CarInfoItem.items.Length or no unused entry is left for the loop to find.
        CarInfoItem carInfo = null;
        do
        {
            carInfo = CarInfoItem.items[UnityEngine.Random.Range(0, CarInfoItem.items.Length)];
            // Entries are shared static objects, so their kill counter is reset on every draw,
            // including draws that are then rejected.
            carInfo.killed = 0;
        } while (usedInfo.Contains(carInfo));
        usedInfo.Add(carInfo);
        return carInfo;
    }

    /// <summary>
    /// 改变车的模型控制
    /// </summary>
    public void ChangePalyerCarModel()
    {
        // Needs a built scene, because it goes through carsController.playerCar.
        carsController.playerCar.GetComponent<PlayerCar>().ChangePalyerCarModel();
    }

    /// <summary>
    /// 改变车的皮肤控制
    /// </summary>
    public void ChangePlayerCarSkin(bool next)
    {
        carsController.playerCar.GetComponent<PlayerCar>().ChangePalyerCarSkin(next);
    }

    /// <summary>
    /// 功过方案旋转
    /// </summary>
    public void RotatePlayerCar(Vector3 direction)
    {
        //输入的方向从当前车运动方向按逆时针在二维平面的投影
        if (!carsController.GameOver())
        {
            // Steering input is ignored once CarsController reports the game as over.
            carsController.playerCar.GetComponent<PlayerCar>().DoRotate(direction);
        }
    }
    public void RotateEndPlayerCar()
    {
        if (!carsController.GameOver())
        {
            carsController.playerCar.GetComponent<PlayerCar>().DoRotateEnd();
        }
    }

    /// <summary>
    /// 胜利
    /// </summary>
    public bool Victory()
    {
        return carsController.Victory();
    }

    /// <summary>
    /// 杀敌数量
    /// </summary>
    /// <returns></returns>
    public int GetKillNum()
    {
        return GetKillCarInfo().Count;
    }

    /// <summary>
    /// 杀手的名字
    /// </summary>
    /// <returns></returns>
    public string GetKillerName()
    {
        return carsController.killerName;
    }

    /// <summary>
    /// 杀敌者信息集合
    /// </summary>
    public List<CarInfoItem> GetKillCarInfo()
    {
        return carsController.killCarInfoList;
    }

    /// <summary>
    /// 举报的玩家集合
    /// </summary>
    public List<CarInfoItem> GetReportInfo()
    {
        return carsController.carInfoList;
    }

    /// <summary>
    /// 排名
    /// </summary>
    public int GetRank()
    {
        // A win gives 1; otherwise the result is the size of cars plus one, so with 3 AI cars and
        // the player (4 cars) a loss gives 5.
        int allCarCount = carsController.cars.Count;
        if (carsController.Victory())
        {
            return 1;
        }
        return allCarCount + 1;
    }

    /// <summary>
    /// 得到玩家剩余生命
    /// </summary>
    public int PlayerLeftLife()
    {
        return carsController.PlayerLeftLife();
    }

    /// <summary>
    /// 设置玩家剩余生命
    /// </summary>
    public void SetPlayerLeftLife(int life)
    {
        carsController.SetPlayerLeftLife(life);
    }

    /// <summary>
    /// 去除广告
    /// </summary>
    public void RemoveAds()
    {
        // Needs a PurchaseManager on this same GameObject; "No_Ads" is the catalog ID passed to
        // its lookup.
        gameObject.GetComponent<PurchaseManager>().OnPurchaseClicked("No_Ads");
    }

    public void IAPRestore()
    {
        gameObject.GetComponent<PurchaseManager>().RestorePurchases();
    }

    /// <summary>
    /// 调试-胜利
    /// </summary>
    public void DebugVictory()
    {
        carsController.DebugVictory();
    }

    /// <summary>
    /// 调试 - 重新开始
    /// </summary>
    public void DebugReload()
    {
        // Restarting enters Waiting again, which rebuilds the scene through UpdateGameState.
        StopCoroutine("GameLoop");
        StartCoroutine("GameLoop");
    }

    /// <summary>
    /// 赛季阵营积分 增加
    /// </summary>
    public void AddSeasonCopScore(int score)
    {
        // These in-memory totals are separate from SaveManager's season team scores; SeasonResult
        // compares these values, not the saved ones.
        seasonCopScore += score;
    }
    /// <summary>
    /// 赛季阵营积分 获取
    /// </summary>
    public int GetSeasonCopScore()
    {
        return seasonCopScore;
    }

    /// <summary>
    /// 赛季阵营积分 增加
    /// </summary>
    public void AddSeasonMobsterScore(int score)
    {
        seasonMobsterScore += score;
    }
    /// <summary>
    /// 赛季阵营积分 获取
    /// </summary>
    public int GetSeasonMobsterScore()
    {
        return seasonMobsterScore;
    }

    /// <summary>
    /// 获取玩家阵营
    /// </summary>
    /// <returns></returns>
    public int GetSeasonTeam()
    {

        // Returns the stored team while the last season game is in the current Monday-to-Sunday
        // week; otherwise it archives last week's data, zeroes the season and returns 0.
        int teamFlag = SaveManager.Instance.seasonPlayerTeam;
        int seasonLastPlayTime = SaveManager.Instance.seasonLastPlayTime;
        if (teamFlag == 0)//未选择阵营
        {
            return teamFlag;
        }
        // A last play time of zero means no season game has been recorded, so there is nothing to
        // expire.
        if (seasonLastPlayTime == 0)
        {
            return teamFlag;
        }

        int thisWeek_min;
        int thisWeek_max;

        // The week runs from Monday 00:00:00 to Sunday 23:59:59 as Unix seconds; "yyy" pads the
        // year to at least three digits, which leaves four-digit years whole.
        DateTime day = TimeUtil.GetCurrentMonday();
        thisWeek_min = TimeUtil.DateTime2Unix(Convert.ToDateTime(day.ToString("yyy-MM-dd") + " 00:00:00"));
        day = TimeUtil.GetCurrentSunday();
        thisWeek_max = TimeUtil.DateTime2Unix(Convert.ToDateTime(day.ToString("yyy-MM-dd") + " 23:59:59"));


        //判断最后一次游戏是否是本周
        if (seasonLastPlayTime >= thisWeek_min && seasonLastPlayTime <= thisWeek_max)
        {
            //如果不是今天，需要重置玩家今日的比赛场数
            if (!TimeUtil.isToday(seasonLastPlayTime.ToString()))
            {
                // Still the same week but a new day, so only the daily game count is reset.
                SaveManager.Instance.SaveSeasonPlayerTodayGames(0);
            }

            return teamFlag;
        }
        //如果上周的比赛的任务还没有领取，需要保存下上周的赛季数据
        if (SaveManager.Instance.seasonLastResult == 0 && SaveManager.Instance.seasonPlayerTotalGames >= 20)
        {
            // An unclaimed result (0) after at least 20 games stores the player's own team as last
            // week's result.
            SaveManager.Instance.SaveSeasonLastResult(teamFlag);
        }
        else if (UnityEngine.Random.Range(1, 100) > 50)
        {
            // Otherwise the result is random: Range(1, 100) gives 1 to 99, so 51 to 99 (49 values)
            // store 1 and 1 to 50 (50 values) store 2; any existing result is overwritten.
            SaveManager.Instance.SaveSeasonLastResult(1);
        }
        else
        {
            SaveManager.Instance.SaveSeasonLastResult(2);
        }

        // Last week's team, game count and score are copied before being zeroed, and the
        // show-last-season flag is set for the UI.
        SaveManager.Instance.SaveSeasonLastTeam(teamFlag);
        SaveManager.Instance.SaveSeasonLastPlayerGames(SaveManager.Instance.seasonPlayerTotalGames);
        SaveManager.Instance.SaveSeasonLastPlayerScore(SaveManager.Instance.seasonPlayerScore);
        SaveManager.Instance.SaveSeasonShowLastSeason(1);

        Debug.Log("赛季逻辑重置");
        //开始新周期
        teamFlag = 0;//重置玩家未选择阵营
        // All season progress is zeroed and saved, and the method returns 0 so the caller sees no
        // team chosen.
        seasonLastPlayTime = 0;//设置最后一次玩赛季
        int seasonGames = 0;//玩家参与的场数，参与20次需要发每日任务所得的积分奖励
        int seasonGamesToday = 0;//玩家今日参与的场数，每天限制玩10场
        int seasonPlayerScore = 0;//载具战的玩家积分
        int copScore = 0;//赛季警察积分
        int mobsterScore = 0;//赛季匪帮积分
        int seasonLastUpdateScoreTime = 0;//  时间
        SaveManager.Instance.SaveSeasonPlayerTeam(teamFlag);
        SaveManager.Instance.SaveSeasonLastPlayTime(seasonLastPlayTime);
        SaveManager.Instance.SaveSeasonPlayerTotalGames(seasonGames);
        SaveManager.Instance.SaveSeasonPlayerTodayGames(seasonGamesToday);
        SaveManager.Instance.SaveSeasonPlayerScore(seasonPlayerScore);
        SaveManager.Instance.SaveSeasonCopScore(copScore);
        SaveManager.Instance.SaveSeasonMobsterScore(mobsterScore);
        SaveManager.Instance.SaveSeasonLastUpdateScoreTime(seasonLastUpdateScoreTime);

        return teamFlag;
    }

    /// <summary>
    /// 赛季 更新积分
    /// 1 自然增长
    /// 2 比赛积分增长
    /// </summary>
    public void UpdateSeasonTeamScore(int addCopScore = 0, int addMobsterScore = 0)
    {

        //开始到现在，过了几个周一的00：00点
        DateTime weekStart = Convert.ToDateTime(TimeUtil.GetCurrentMonday().ToString("yyy-MM-dd") + " 00:00:00");
        // Whole days and whole minutes since Monday 00:00 drive the score; the minute count also
        // marks whether this minute has already been scored.
        double day = TimeUtil.GetDateDiff("day", weekStart, TimeUtil.GetNowDateTime());
        Debug.Log("diffDay:" + (int)day);
        double min = TimeUtil.GetDateDiff("minute", weekStart, TimeUtil.GetNowDateTime());
        Debug.Log("diffMin:" + (int)min);
        //取整
        int diff_day = (int)day;
        int diff_min = (int)min;
        // In a new minute both team totals are rebuilt from elapsed time rather than added to the
        // saved values, which are overwritten.
        if (SaveManager.Instance.seasonLastUpdateScoreTime != diff_min)
        {
            Debug.LogError("自然积分增长的位置");
            //一分钟增长2126积分
            float scorePerMinute = 2126;
            float copScore = SaveManager.Instance.seasonCopScore;
            float mobsterScore = SaveManager.Instance.seasonMobsterScore;
            //增长基础值
            float dayUp = scorePerMinute * (1 + diff_day / (10f));
            // At minute 3000 of day 2 the range is 2551.2 × 3000 = 7653600 up to 2551.2 × 3001 ≈
            // 7656151, drawn separately for each team.
            Debug.Log("dayUp:" + dayUp);
            Debug.Log("当前的时间差为" + diff_day / (10f));
            //一分钟多少
            float miniMin = dayUp * diff_min;
            // Random.Range with ints excludes the upper bound, so each total stays under maxMin.
            float maxMin = dayUp * (diff_min + 1);
            copScore = UnityEngine.Random.Range((int)(miniMin), (int)(maxMin));
            mobsterScore = UnityEngine.Random.Range((int)(miniMin), (int)(maxMin));
            // About half the time the cops lose 100000 to 200000 points, otherwise the mobsters
            // do, so the two totals rarely tie.
            if (UnityEngine.Random.Range(0, 100) > 50)
            {
                copScore -= UnityEngine.Random.Range(100000, 200000f);
            }
            else
            {
                mobsterScore -= UnityEngine.Random.Range(100000, 200000f);
            }

            Debug.Log("Update copScore:" + (int)copScore + " mobsterScore" + (int)mobsterScore);
            // The caller's bonus is added after the rebuild, and the minute is saved so further
            // calls in the same minute take the other branch.
            SaveManager.Instance.SaveSeasonCopScore((int)copScore + addCopScore);
            SaveManager.Instance.SaveSeasonMobsterScore((int)mobsterScore + addMobsterScore);
            SaveManager.Instance.SaveSeasonLastUpdateScoreTime(diff_min);
        }
        else
        {
            // Within the same minute only a positive addition is saved; calls with both arguments
            // at zero change nothing.
            if (addCopScore > 0 || addMobsterScore > 0)
            {
                int copScore = SaveManager.Instance.seasonCopScore;
                int mobsterScore = SaveManager.Instance.seasonMobsterScore;
                Debug.Log("Add copScore:" + copScore + " mobsterScore" + mobsterScore);
                SaveManager.Instance.SaveSeasonCopScore(copScore + addCopScore);
                SaveManager.Instance.SaveSeasonMobsterScore(mobsterScore + addMobsterScore);
                SaveManager.Instance.SaveSeasonLastUpdateScoreTime(diff_min);
            }
        }
    }

    /// <summary>
    /// 赛季结果
    /// </summary>
    public void SeasonResult()
    {

        //默认的赛季积分奖励，赛季金币奖励
        int raiseScore = 0;
        // The GameConfig rewards apply unless the remote ad config has loaded and gives a positive
        // number; text that is not a number makes Int32.Parse throw.
        int raiseMoney = 0;
        int seasonWinScore = GameConfig.seasonWinScore;
        int seasonWinMoney = GameConfig.seasonWinMoney;
        if (AdServer.adConfigGetAlready)
        {
            //赛季胜利积分奖励数
            if (!string.IsNullOrEmpty(AdServer.adConf.seasonWinScore))
            {
                int configSeasonWinScore = Int32.Parse(AdServer.adConf.seasonWinScore);
                if (configSeasonWinScore > 0)
                {
                    seasonWinScore = configSeasonWinScore;
                }
            }

            //赛季胜利金币奖励数
            if (!string.IsNullOrEmpty(AdServer.adConf.seasonWinMoney))
            {
                int configSeasonWinMoney = Int32.Parse(AdServer.adConf.seasonWinMoney);
                if (configSeasonWinMoney > 0)
                {
                    seasonWinMoney = configSeasonWinMoney;
                }
            }
        }


        //判断自己输赢
        bool win = true;
        // A cop wins when cop score ≥ mobster score, and a mobster wins only on a strictly higher
        // mobster score, so a tie of 500 to 500 is a cop win.
        if (carsController.playerCar.GetComponent<Car>().gameSeasonRole == GameSeasonRole.Cop)
        {
            if (GetSeasonCopScore() < GetSeasonMobsterScore())
            {
                win = false;
            }
        }
        else
        {
            if (GetSeasonCopScore() >= GetSeasonMobsterScore())
            {
                win = false;
            }
        }

        //胜利奖励
        if (win)
        {
            // Only a win pays out; a loss leaves money, team scores and player score as they were.
            raiseScore = seasonWinScore;
            raiseMoney = seasonWinMoney;
            if (carsController.playerCar.GetComponent<Car>().gameSeasonRole == GameSeasonRole.Cop)
            {
                // The team bonus goes through UpdateSeasonTeamScore, so it may also rebuild both
                // saved totals if a new minute has started.
                UpdateSeasonTeamScore(raiseScore, 0);
            }
            else
            {
                UpdateSeasonTeamScore(0, raiseScore);
            }
            // Money is added to the saved balance and reported to StatServer.GoldOut, and the same
            // score is added to the player's own season score.
            SaveManager.Instance.SaveMoneyCount(SaveManager.Instance.moneyCount + raiseMoney);
            StatServer.Instance.GoldOut(1, raiseMoney);
            SaveManager.Instance.SaveSeasonPlayerScore(SaveManager.Instance.seasonPlayerScore + raiseScore);
        }

    }

}
