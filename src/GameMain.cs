/*
 * Unity component that boots the game. Awake saves the language, initializes the language tables,
 * SDK and JSON tables, reads the saved volumes, registers every command, finds the scene objects
 * and finally sends GAME_INIT. Start then preloads two panels, and Update turns the Escape key
 * into a RETURN_BTN notification. Much of the shared runtime state lives in its static fields: the
 * pause and start flags, scene objects found by path, the main camera, the session key and the
 * volumes. Other code reads these fields directly. The private callbacks handle responses for the
 * key, the user and the key's expiry.
 */
using UnityEngine;
using System.IO;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using DG.Tweening;
using UnityEngine.EventSystems;
using SimpleJSON;

public class GameMain:MonoBehaviour {
    public static string currentChannel = "channel_null";
    //当前频道
    public static bool isPause = false;
    //暂停
    public static bool isStart = false;
    //开始
    public static bool isFinger = false;
    //手势
    public static bool isUseReturnBtn = false;
    public static GameObject fg;//手势对象
    public static GameObject countDownCtrl;//倒计时控制对象
    public static Transform _uiRoot;
    public static Camera currentCamera;

    //**********************微博*************************
    public static GameObject weibo;

    /// <summary>
    /// initBaseData works on a local variable of the same name, so it never changes this static,
    /// which keeps "99+".
    /// </summary>
    public static string tileRank = "99+";
    /// <summary>
    /// getSKey sets this key and saves it to PlayerPrefs, and overDue clears it to an empty string.
    /// </summary>
    public static string skey;
    public static AudioSource musicClip;

    private User user = new User();
    /// <summary>
    /// Both volumes start at 1. volPlayerPrefs replaces them only when the matching marker key has
    /// been saved.
    /// </summary>
    public static float soundVol = 1f;
    public static float musicVol = 1f;
    private string path;


    /// <summary>
    /// The order matters. Volumes are read before gameStart so initBaseData can apply musicVol.
    /// Commands are registered inside gameStart before showComp sends GAME_INIT.
    /// </summary>
    void Awake() {
        UnityEngine.PlayerPrefs.SetString("language", I18N.language);
        I18N.init();
        WapsUnitySDK.init();
        FishArrayJson.init();
        LevelArrayJson.init();
        volPlayerPrefs();
        gameStart();
        awakeStart();
        showComp();
    }

    void Start() {
        // Start runs after every Awake, so the commands are already registered by the time these
        // panels load.
        preLoad();
    }

    /// <summary>
    /// 返回键
    /// </summary>
    void Update() {
        // GetKeyDown is true only on the frame the key goes down, so holding the key sends one
        // notification. On Android the back button arrives as Escape.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            MainFacade.instance.SendNotification(NoticeType.RETURN_BTN);
        }
    }

    /// <summary>
    /// 预加载一些常用prefab
    /// </summary>
    void preLoad() {
        UILayer.addPanelSyn("prefabs/SetPanel");
        UILayer.addPanelSyn("prefabs/BlackBoard");
    }

    void channelInit() {
    }
    /// <summary>
    /// 环境基础设置
    /// </summary>
    void awakeStart() {
        // Every launch overwrites any saved mobile_id with the fixed value "editor".
        PlayerPrefs.SetString("mobile_id", "editor");
    }

    void volPlayerPrefs() {
        // For a missing key, GetString returns an empty string. So without a saved "soundChange"
        // marker the default of 1 stays, and with one the saved "sound" float is used.
        if (PlayerPrefs.GetString("soundChange") != null && !PlayerPrefs.GetString("soundChange").Trim().Equals("")) {
            soundVol = PlayerPrefs.GetFloat("sound");
        }
        if (PlayerPrefs.GetString("musicChange") != null && !PlayerPrefs.GetString("musicChange").Trim().Equals("")) {
            musicVol = PlayerPrefs.GetFloat("music");
        }
    }

    public void showComp() {
        // This runs after initBaseData has loaded the saved language, so the game ends up in
        // en_US. The value saved in PlayerPrefs earlier in Awake is not changed by this line.
        I18N.language = "en_US";
        // InitCommand handles GAME_INIT, so this send works only after registerCommand has run
        // inside gameStart.
        MainFacade.instance.SendNotification(NoticeType.GAME_INIT);
    }

    private void getLimit(JSONNode jsonData) {
        Debug.Log(jsonData);
    }

    private void overDue(JSONNode jsonData) {
        // Any expiry under 10 shows message 1124, hides the loading panel and clears the key. A
        // missing field reads as 0, so it also takes this path.
        if (jsonData["expire_in"].AsInt < 10) {
            MainFacade.instance.SendNotification(NoticeType.OUT_PANEL, I18N.text(1124));
            MainFacade.instance.SendNotification(NoticeType.LOADING_GAME, false);
            skey = "";
        }
    }
    private void getToken(string code) {
        // The string "error" shows message 1101 and stops. Any other input must contain "code", or
        // LastIndexOf returns -1 and Substring throws.
        if (code.Equals("error")) {
            MainFacade.instance.SendNotification(NoticeType.OUT_PANEL, I18N.text(1101));
            return;
        }
        string url = code.Substring(code.LastIndexOf("code"));
    }
    private void getSKey(string jsonData) {
        JSONNode json = JSON.Parse(jsonData);
        // ToString on a string node gives the value wrapped in quotes, so Substring(1, length - 2)
        // drops the first and last character. For example, "abc" in quotes becomes abc.
        skey = json["skey"].ToString().Substring(1, json["skey"].ToString().Length - 2);

        PlayerPrefs.SetString("skey", skey);
    }
    private void getUser(string jsonData) {
        // The parsed user replaces the field. The loading panel is then hidden, and message 1102
        // is shown.
        user = EncapsulateUser.encapsulation(JSON.Parse(jsonData));
        MainFacade.instance.SendNotification(NoticeType.LOADING_GAME, false);
        MainFacade.instance.SendNotification(NoticeType.OUT_PANEL, I18N.text(1102));
    }
    private void getUser() {
    }
    private void getRankData(string data) {
    }
    private void initBaseData() {
        // This reads back the value Awake wrote to PlayerPrefs just before.
        I18N.language = UnityEngine.PlayerPrefs.GetString("language");
        GlobalConstant.PRO_PATH = Directory.GetCurrentDirectory();
        // GameObject.Find returns null for a missing path. If Weibo is missing, the GetComponent
        // call below throws.
        countDownCtrl = GameObject.Find("SystemCompoment/CountDownCtrl");
            weibo = GameObject.Find("SystemCompoment/Weibo");
            string tileRank = "";
            // If no rank is saved, the rank shown is "99+". Otherwise the saved string is shown.
            if (PlayerPrefs.GetString("rank").Equals("")) {
                tileRank = "99+";
            }
            else {
                tileRank = PlayerPrefs.GetString("rank");
            }
            // This adds getRankData to the delegate and then calls it. Every run of initBaseData
            // adds one more handler, and the call reaches every handler attached.
            weibo.GetComponent<Weibo>().setTileRank += getRankData;
            weibo.GetComponent<Weibo>().setTileRank(tileRank);
        //耗资源 必须先设置 否则会卡顿
        fg = GameObject.Find("SystemCompoment/FingerGestures");
        currentCamera = Camera.main;
        // Music must be a child of the main camera and carry an AudioSource. Camera.main needs a
        // camera tagged MainCamera.
        _uiRoot = currentCamera.transform;
        musicClip = _uiRoot.Find("Music").GetComponent<AudioSource>();
        // This depends on volPlayerPrefs having run earlier in Awake. Otherwise the default 1 is
        // applied.
        musicClip.volume = musicVol;
    }


    /// <summary>
    /// 游戏开始
    /// </summary>
    public void gameStart() {
        // Commands come first, so notifications sent during or after setup find their handlers.
        registerCommand();
        initBaseData();
    }

    /// <summary>
    /// 重置
    /// </summary>
    public static void reset() {
        // Only these two flags are reset. Scene objects, the key and the volumes keep their
        // values.
        isPause = false;
        isStart = false;
    }

    /// <summary>
    /// 注册相关命令
    /// </summary>
    private void registerCommand(){
        // Each notification name is mapped to a command class. PureMVC creates that class and
        // calls it each time the notification is sent.
        MainFacade.instance.RegisterCommand(NoticeType.CHANGE_LANGUAGE, typeof(LanguagePanelCommand));
        MainFacade.instance.RegisterCommand(NoticeType.GAME_START, typeof(GameStartCommand));
		MainFacade.instance.RegisterCommand(NoticeType.GAME_INIT, typeof(InitCommand));
		MainFacade.instance.RegisterCommand(NoticeType.GAME_OVER, typeof(GameOverCommand));
        MainFacade.instance.RegisterCommand(NoticeType.GAME_PAUSE, typeof(GamePauseCommand));
        MainFacade.instance.RegisterCommand(NoticeType.GAME_REPLAY, typeof(ReplayCommand));
        MainFacade.instance.RegisterCommand(NoticeType.BACK_MAIN, typeof(BackMainCommand));
        MainFacade.instance.RegisterCommand(NoticeType.RANK_LIST, typeof(RankListCommand));
        MainFacade.instance.RegisterCommand(NoticeType.BUY_STRENGTH, typeof(BuyStrengthCommand));
        MainFacade.instance.RegisterCommand(NoticeType.CHOOSE_PAYMENT, typeof(ChoosePaymentCommand));
        MainFacade.instance.RegisterCommand(NoticeType.QUIT_GAME, typeof(QuitGameCommand));
        MainFacade.instance.RegisterCommand(NoticeType.LOADING_GAME, typeof(LoadingPanelCommand));
        MainFacade.instance.RegisterCommand(NoticeType.CONNECTION_BREAK, typeof(ConnectionBreakCommand));
        MainFacade.instance.RegisterCommand(NoticeType.CONNECTION_PANEL, typeof(ConnectionPanelCommand));
        MainFacade.instance.RegisterCommand(NoticeType.OUT_PANEL, typeof(OutPanelCommand));
        MainFacade.instance.RegisterCommand(NoticeType.RETURN_BTN, typeof(ReturnBtnCommand));
        MainFacade.instance.RegisterCommand(NoticeType.CHOOSE_LEVEL, typeof(ChooseLevelCommand));
        MainFacade.instance.RegisterCommand(NoticeType.GAME_OVER_LEVEL, typeof(GameOverByLevelCommand));
        MainFacade.instance.RegisterCommand(NoticeType.TUJIAN_PANEL, typeof(TujianPanelCommand));
        MainFacade.instance.RegisterCommand(NoticeType.TUJIAN_INFO, typeof(TuJianInfoCommand));
        MainFacade.instance.RegisterCommand(NoticeType.RUBBISH_INFO, typeof(RubbishInfoCommand));
        MainFacade.instance.RegisterCommand(NoticeType.CREATE_CODE_PANEL, typeof(CreateCodePanelCommand));
        MainFacade.instance.RegisterCommand(NoticeType.REVIVE_PANEL, typeof(RevivePanelCommand));
        MainFacade.instance.RegisterCommand(NoticeType.GET_STRENGTH, typeof(GetStrengthCommand));
        MainFacade.instance.RegisterCommand(NoticeType.BREEDING, typeof(BreedingPanelCommand));
        MainFacade.instance.RegisterCommand(NoticeType.STORE_PANEL, typeof(StorePanelCommand));
        MainFacade.instance.RegisterCommand(NoticeType.FISHESCODES_PANEL, typeof(FishesCodePanelCommand));
        MainFacade.instance.RegisterCommand(NoticeType.SIGN_IN_PANEL, typeof(DailySignInPanelCommand));
        MainFacade.instance.RegisterCommand(NoticeType.PAYMENT_REWARD, typeof(GetPaymentRewardCommand));
        MainFacade.instance.RegisterCommand(NoticeType.SHOP_PANEL, typeof(ShopPanelCommand));
        MainFacade.instance.RegisterCommand(NoticeType.CHOOSE_TUJIAN, typeof(ChooseTujianCommand));
        MainFacade.instance.RegisterCommand(NoticeType.PROP_PANEL, typeof(ChoosePropCommand));
        MainFacade.instance.RegisterCommand(NoticeType.PROP_INFO, typeof(PropInfoCommand));
        MainFacade.instance.RegisterCommand(NoticeType.NOTICE_PANEL, typeof(NoticePanelCommand));
        MainFacade.instance.RegisterCommand(NoticeType.MAIN_MAP, typeof(MainMapCommand));
        MainFacade.instance.RegisterCommand(NoticeType.OPEN_REWARD_BOX, typeof(OpenRewardBoxCommand));
        MainFacade.instance.RegisterCommand(NoticeType.TURN_TABLE, typeof(TurnTableCommand));
        // This name is a bare string rather than a NoticeType constant, so senders must use
        // exactly "input_nickname_panel".
        MainFacade.instance.RegisterCommand("input_nickname_panel", typeof(InputNicknamePanelCommand));
        MainFacade.instance.RegisterCommand(NoticeType.SWEEP_OVER_PANEL, typeof(SweepOverCommand));
        MainFacade.instance.RegisterCommand(NoticeType.GET_CODE, typeof(GetCodePanelCommand));
        MainFacade.instance.RegisterCommand(NoticeType.INPUT_CODE, typeof(InputCodePanelCommand));
        MainFacade.instance.RegisterCommand(NoticeType.GET_FISH_PANEL, typeof(GetFishPanelCommand));
    } 
}
