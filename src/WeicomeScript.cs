/*
 * Runs the welcome screen. It sets the logos and contact image by language; after the logo
 * animation ends it waits 1 second to show the main panel, then 2 more seconds to darken the
 * camera and start. Starting finishes at once when already logged in, or loads a local guest
 * profile from PlayerPrefs into a new MainData proxy. The server path chains userDatas,
 * getUserItems and callbackLevels, each callback issuing the next request. Every path ends in
 * initComplete, which hides the init panels, shows the buttons and starts the countdown for the
 * user.
 */
using LitJson;
using Org.Weldenia.Util;
using PureMVC.Interfaces;
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WeicomeScript : MonoBehaviour, IPanel
{

    public GameObject bubbleFace;

    public TweenPosition aboutInfo;

    public UISprite doubleCode;

    public GameObject buttons;

    /// <summary>
    /// Notice names this panel handles, returned by noticeList.
    /// </summary>
    IList<String> list = new List<String>();

    public GameObject[] initPanels;

    public UIInput[] loginInputs;

    public UIInput[] registerInputs;

    public UIToggle toggle;

    public UIButton confirmRegisterBtn;

    public GameObject toLoginbtn;

    User user;

    public GameObject mainPanel;

    public UISpriteAnimation logoAnimation;

    bool cancalLogin = true;

    public UISprite[] logos;

    public GameObject weixin;

    public UILabel version;

    void Awake()
    {
        list.Add(NoticeType.REG_SUCCESS);
        list.Add(NoticeType.LOGIN_SUCCESS);
        new MediatorCreate(this);
        Camera.main.backgroundColor = Color.white;
        version.text = "1.6.5";
        if (GameMain.currentChannel.Equals("channel_null"))
        {
            cancalLogin = true;
        }
        if (I18N.language.Equals("en_US"))
        {
            foreach (var logo in logos)
            {
                logo.spriteName = "LOGO-DDU-EN";
                logo.MakePixelPerfect();
            }

            weixin.SetActive(false);
        }
        else
        {
            foreach (var logo in logos)
            {
                logo.spriteName = "LOGO-DDU-CN";
                logo.MakePixelPerfect();
            }
            weixin.SetActive(true);
        }
        // logos needs at least two entries, since the second is scaled to 0.63.
        logos[1].transform.localScale = new Vector3(0.63f, 0.63f, 0.63f);


        // A stored 1 under "isNewPlayer" marks a returning player.
        if (PlayerPrefs.GetInt("isNewPlayer") == 1)
        {
            GameData.isNewPlayer = false;
        }
    }

    void Start()
    {
        NGUITools.PlaySound(Resources.Load("sounds/startgame", typeof(AudioClip)) as AudioClip);
    }

    /// <summary>
    /// First step of the timed chain: showMainPanel after 1 second, then setCameraColor after 2
    /// more seconds, which calls toStart.
    /// </summary>
    public void logoAnimationEnd()
    {
        NGUITools.PlaySound(Resources.Load("sounds/coin", typeof(AudioClip)) as AudioClip);
        this.Invoke("showMainPanel", 1f);
    }

    void showMainPanel()
    {
        mainPanel.SetActive(true);
        this.Invoke("setCameraColor", 2f);
    }

    void setCameraColor()
    {
        Camera.main.backgroundColor = Color.black;
        toStart();
    }

    void toStart()
    {
        GameMain.musicClip.Play();
        if (GameData.isLogin)
        {
            initComplete();
        }
        else
        {
            userTryPlay();
        }
    }
    void limit()
    {
        MainFacade.instance.SendNotification(NoticeType.CHOOSE_LEVEL);
    }

    void stage()
    {

    }

    void setPanel()
    {
        MainFacade.instance.SendNotification(NoticeType.GAME_PAUSE, true);
    }

    void rank()
    {
        MainFacade.instance.SendNotification(NoticeType.RANK_LIST, true);
    }

    /// <summary>
    /// Slides the about panel in and picks the contact sprite by language; returnPage plays the
    /// tween back.
    /// </summary>
    void about()
    {
        aboutInfo.Play();
        if (I18N.language.Equals("en_US"))
        {
            doubleCode.spriteName = "2weima1";
        }
        else
        {
            doubleCode.spriteName = "2weima";
        }
    }

    void returnPage()
    {
        aboutInfo.PlayReverse();
    }

    void getLicenses()
    {

    }

    void callBackPayment(string json)
    {
        user = EncapsulateUser.encapsulation(json);
        MainFacade.instance.RemoveProxy("user_proxy");
    }


    void callBackWFKPayment(string json)
    {

        JSONNode jsonNode = JSON.Parse(json);
        user = EncapsulateUser.encapsulation(jsonNode);
        MainFacade.instance.RemoveProxy("user_proxy");
        initComplete();
    }

    void tryPlay()
    {
    }

    /// <summary>
    /// An empty "user" string means a first run: a fresh User and PlayerStage are made, and the
    /// starting strength is seeded into PlayerPrefs. Otherwise the saved JSON is read back, and
    /// levels and items are loaded only when a PlayerStage parses.
    /// </summary>
    void userTryPlay()
    {
        MainData md = new MainData();
        MainFacade.instance.RegisterProxy(md);
        PlayerStage ps = null;
        if (PlayerPrefs.GetString("user").Equals(""))
        {
            user = new User();
            ps = new PlayerStage();
            PlayerPrefs.SetInt("strength", user.strength);
            PlayerPrefs.SetString("strength_time", user.strength_time);
        }
        else
        {
            user = JsonMapper.ToObject<User>(PlayerPrefs.GetString("user"));
            ps = JsonMapper.ToObject<PlayerStage>(PlayerPrefs.GetString("playerStage"));
            if (ps == null)
            {
                ps = new PlayerStage();
            }
            else
            {
                Dictionary<string, GameLevels> gameLevels = JsonMapper.ToObject<Dictionary<string, GameLevels>>(PlayerPrefs.GetString("gameLevels"));
                Dictionary<string, UserItems> userItemsDic = JsonMapper.ToObject<Dictionary<string, UserItems>>(PlayerPrefs.GetString("userItems"));
                md.gameLevelsDic = gameLevels;
                md.userItemsDic = userItemsDic;
            }

        }
        // The proxy must hold the user and stage before initComplete starts the countdown.
        md.user = user;
        md.PlayerStage = ps;
        GameData.isLogin = true;
        initComplete();
        GameData.isLogin = true;

    }

    /// <summary>
    /// An empty or "error" reply raises CONNECTION_BREAK. Otherwise it stores the user and
    /// strength, then requests the fish list, which getUserItems receives.
    /// </summary>
    void userDatas(string json)
    {
        if (json.Equals("error") || json.Equals(""))
        {
            MainFacade.instance.SendNotification(NoticeType.CONNECTION_BREAK);
        }
        else
        {
            print("login response:" + json);
            JSONNode jsonNode = JSON.Parse(json);
            GameData.isActivity = jsonNode["isActivity"].AsBool;
            user = EncapsulateUser.encapsulation(jsonNode);
            PlayerPrefs.SetInt("strength", user.strength);
            PlayerPrefs.SetString("strength_time", user.strength_time);

            HttpResponse.sendByJava("userDatas/queryFishes.html", getUserItems, "userId=" + user.user_id);
        }

    }

    /// <summary>
    /// The last link of the server chain: it builds the levels, shows the connection panel,
    /// finishes the init and marks the login.
    /// </summary>
    void callbackLevels(string json)
    {
        if (json.Equals("error"))
        {
            MainFacade.instance.SendNotification(NoticeType.CONNECTION_BREAK);
        }
        else
        {
            JSONNode jsonNode = JSON.Parse(json);
            EncapsulateGameLevels.createGameLevels(jsonNode);

            MainFacade.instance.SendNotification(NoticeType.CONNECTION_PANEL, true);
            initComplete();
            GameData.isLogin = true;
        }
    }

    /// <summary>
    /// Loads the items, then requests the levels with user.user_id, so userDatas must have set user
    /// first.
    /// </summary>
    void getUserItems(string json)
    {
        if (json.Equals("error"))
        {
            MainFacade.instance.SendNotification(NoticeType.CONNECTION_BREAK);
        }
        else
        {
            JSONNode jsonNode = JSON.Parse(json);
            EncapsulateUserItems.init(jsonNode);
            HttpResponse.sendByJava("gameLevels/queryLevels.html", callbackLevels, "userId=" + user.user_id);
        }
    }
    /// <summary>
    /// Hides initPanels 0, 2 and 3 and leaves 1 alone, so the array needs at least four entries.
    /// user must be set before the countdown starts.
    /// </summary>
    void initComplete()
    {
        initPanels[0].SetActive(false);
        initPanels[3].SetActive(false);
        initPanels[2].SetActive(false);
        buttons.SetActive(true);

        GameMain.countDownCtrl.GetComponent<CountDown>().startTime(user);
    }

    public void receiveNotice(INotification notification)
    {
        String noticeName = notification.Name;
        switch (noticeName)
        {
            case NoticeType.REG_SUCCESS:
                break;
            // A successful login hides the login button.
            case NoticeType.LOGIN_SUCCESS:
                toLoginbtn.SetActive(false);
                tryPlay();
                break;
        }

    }

    public IList<String> noticeList()
    {
        return list;
    }


}
