/*
 * Runs the panel for the level in GameData.currentGameLevel. After a short delay it reads the
 * level's needed fish and either fills the unlock view with up to three of them or goes straight
 * to the start view. Unlocking clears user.level_lock, saves the user and shows the start view 0.5
 * s later. The panel refreshes its fish sprite on unlock_levelbtn. Its buttons either start a
 * normal game or, when there is enough strength, ask the server for a sweep.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelGamePanelScript : MonoBehaviour , IPanel
{
    public UnLockInfo unLockInfo;
    public StartGameInfo startGameInfo;
    private User user;
    private MainData mainData;
    /// <summary>
    /// Notice names that noticeList returns; Awake fills this before MediatorCreate receives the
    /// panel.
    /// </summary>
    private List<string> list = new List<string>();
    private TujianFish tujian;
    private void Awake()
    {
        list.Add("unlock_levelbtn");
        new MediatorCreate(this);
        // The fish shown for the current level; it is looked up again on unlock_levelbtn.
        tujian = LevelArrayJson.levelTujian[GameData.currentGameLevel];
        mainData = (MainData)(MainFacade.instance.RetrieveProxy("gamedata_proxy"));
        user = mainData.user;
        // Delayed 0.2 s, so the child panels finish their own setup first.
        Invoke("requestCheckLevel", 0.2f);
    }

    void requestCheckLevel()
    {
        // need lists the level's required fish as comma-separated allTujian indexes; for example,
        // "4,9,12" fills three slots.
        string[] fish_arr = LevelArrayJson.fishManageLevelDic[GameData.currentGameLevel].need.Split(',');
        init(fish_arr);
    }

    private void init(string[] fish_arr)
    {
        // The unlock view needs level_lock set, no saved result for this level and more than one
        // needed fish; with only two the third slot is hidden.
        if (user.level_lock && !EncapsulateGameLevels.hasValue(GameData.currentGameLevel) && fish_arr.Length > 1)
        {
            // selectLocks take the raw index as their name, which UnLockInfo.openFish parses back;
            // locks take the style, which UnLockInfo matches against owned items.
            unLockInfo.selectLocks[0].name = fish_arr[0];
            unLockInfo.locks[0].name = LevelArrayJson.allTujian[int.Parse(fish_arr[0])].style;

            unLockInfo.selectLocks[1].name = fish_arr[1];
            unLockInfo.locks[1].name = LevelArrayJson.allTujian[int.Parse(fish_arr[1])].style;

            if (fish_arr.Length > 2)
            {
                unLockInfo.selectLocks[2].name = fish_arr[2];
                unLockInfo.locks[2].name = LevelArrayJson.allTujian[int.Parse(fish_arr[2])].style;
            }
            else
            {
                unLockInfo.selectLocks[2].SetActive(false);
            }
            unLockInfo.mainData = mainData;
            
            unLockInfo.setInfo();
        }
        else
        {
            toStartGameInfo(tujian);
        }
    }

    void toStartGameInfo(TujianFish fish)
    {
        // The tween is replayed whether or not the unlock view was shown.
        unLockInfo.tp.ResetToBeginning();
        unLockInfo.tp.Play();
        startGameInfo.tujian.spriteName = fish.style;
        // A stored fishs value of 0 for this level, which also covers a missing key, draws the
        // fish as a black silhouette.
        if (PlayerPrefs.GetInt("fishs" + GameData.currentGameLevel) == 0)
        {
            startGameInfo.tujian.color = new Color(0, 0, 0, 1);
        }
        startGameInfo.rareStar.clearance = 30;
        startGameInfo.rareStar.isCenter = true;
        startGameInfo.rareStar.showStar(fish.getDiff);
        startGameInfo.levelNum.text = I18N.text(5031) + " " + GameData.currentGameLevel.ToString() + " " + I18N.text(5030);
        startGameInfo.tujian.gameObject.AddComponent<TujianAtlasCtrl>();
        startGameInfo.tujian.MakePixelPerfect();
        startGameInfo.gameObject.SetActive(true);
    }

    /// <summary>
    /// Unlike toStartGameInfo, this also resets the colour to white once the fish is recorded, so a
    /// refresh can undo the silhouette.
    /// </summary>
    void setFishState()
    {
        startGameInfo.tujian.spriteName = tujian.style;
        if (PlayerPrefs.GetInt("fishs" + GameData.currentGameLevel) == 0)
        {
            startGameInfo.tujian.color = new Color(0, 0, 0, 1);
        }
        else
        {
            startGameInfo.tujian.color = Color.white;
        }
    }

    void close()
    {
        UILayer.removePanel("LevelGamePanel");
        UILayer.dicPanels["BlackBoard"].SetActive(false);
    }

    void startGame()
    {
        GameData.gameModelLimit = false;
        MainFacade.instance.SendNotification("use_strength", GameData.through_str);
    }

    void quicklyGame()
    {
        // At least 10 saved strength is needed; with 9 or less, text 1042 is posted and no request
        // is sent.
        if (PlayerPrefs.GetInt("strength")- 10 < 0)
        {
            MainFacade.instance.SendNotification("out_panel", I18N.text(1042));
            return;
        }
        HttpResponse.sendByJava("userDatas/checkStrength.html", this.callBackStrength, new object[] { "userId=" + user.user_id, "type=0" });
    }
    
    void callBackStrength(string json)
    {
        // The reply body is not read; any reply opens the sweep panel.
        MainFacade.instance.SendNotification("show_strength");
        MainFacade.instance.SendNotification("sweep_over_panel", true);
    }

    void unLock()
    {
        // The flag belongs to the user, not the level, so init also skips the unlock view for
        // later levels.
        user.level_lock = false;
        PlayerPrefs.SetString("user", JsonMapper.ToJson(user));
        // Rewinds the tween here; openStartGameInfo plays it forward 0.5 s later, after the unlock
        // view is hidden.
        transform.GetChild(0).GetComponent<TweenPosition>().ResetToBeginning();
        unLockInfo.gameObject.SetActive(false);
        Invoke("openStartGameInfo", 0.5f);
        // This panel is on its own notice list, so it also refreshes its sprite through
        // receiveNotice.
        MainFacade.instance.SendNotification("unlock_levelbtn");
        MainFacade.instance.SendNotification("consume");

    }

    void openStartGameInfo()
    {
        transform.GetChild(0).GetComponent<TweenPosition>().Play();
        TujianFish fish = LevelArrayJson.levelTujian[GameData.currentGameLevel];
        toStartGameInfo(fish);
    }

    void payUnlock(GameObject go)
    {
        // Diamonds are checked before they are taken; the deduction is only persisted when unLock
        // saves the user and sends consume.
        if (user.diamonds < GameData.unlock_price)
        {
            MainFacade.instance.SendNotification("out_panel", I18N.text(1003));
            return;
        }
        user.diamonds -= GameData.unlock_price;
        unLock();
    }

    public void receiveNotice(PureMVC.Interfaces.INotification notification)
    {
        string type = notification.Name;
        switch (type)
        {
            case "unlock_levelbtn":
                tujian = LevelArrayJson.levelTujian[GameData.currentGameLevel];
                setFishState();
                break;
        }
    }

    public IList<string> noticeList()
    {
        return list;
    }
}
