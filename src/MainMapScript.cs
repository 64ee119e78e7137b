/*
 * Runs the main map, which switches between the ship view and the level list. Start reads the user
 * and player stage, then shows buttons by stage; at stage 0 it flips straight to the level list.
 * After the frame ends, it tells the loading screen to close. startGame and startEndless toggle
 * inShip, and changeTopState then tweens the two views and swaps the Strength and MainButtons
 * panels. The login reward requests an activity reward from the server and reports the diamond
 * difference.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainMapScript : MonoBehaviour, IPanel
{
    public MapButton[] mainButtons;
    private bool linkTujian = false;
    IList<string> list = new List<string>();
    string wormNormalState = "shachong_normal";
    string wormRunState = "shachong_run";
    Vector2 diamondsPlace = new Vector2(140, 85);
    /// <summary>
    /// True while the ship view is shown; each startGame or startEndless call flips it.
    /// </summary>
    private bool inShip = true;
    /// <summary>
    /// Seconds for each view tween, and also the delay before the level list becomes visible.
    /// </summary>
    private float moveTime = 0.25f;
    public JetCtrl jetCtrl;
    public CameraSnake cshake;
    public GameObject worm;
    private UISpriteAnimation wormAni;
    public GameObject[] logined;
    public GameObject[] loginReward;
    private User user;
    public ChooseLevelsScript cls;
    public Transform ship;
    public Transform levels;
    public UILabel topLabel;
    public Transform topArrow;
    private PlayerStage playerStage;
    public UILabel bubbleNumber;
    /// <summary>
    /// Always 0, so only the first reward slot is used.
    /// </summary>
    private int loginRewardIndex;
    public GameObject effectTran;
    private GameObject newDiamonds;
    /// <summary>
    /// 获取钻石数量
    /// </summary>
    private int _getDiamonds;
    private void Awake()
    {
        topLabel.text = I18N.text(1219);
        loginRewardIndex = 0;
        // The scene light effect is loaded and added as a child of the level chooser.
        GameObject changjingguang = Resources.Load("effects/changjingguang", typeof(GameObject)) as GameObject;
        NGUITools.AddChild(cls.gameObject, changjingguang);
    }
    // Use this for initialization
    void Start()
    {
        user = ((MainData)(MainFacade.instance.RetrieveProxy("gamedata_proxy"))).user;
        bubbleNumber.text = user.user_id.ToString();
        playerStage = ((MainData)(MainFacade.instance.RetrieveProxy("gamedata_proxy"))).PlayerStage;
        // cshake calls dragCtrl with a bool that turns this object's DragRecognizer on or off.
        cshake.eventShake = new System.Action<bool>(dragCtrl);
        // shipState runs before the coroutine starts, so a stage 0 player is already on the level
        // list when loading ends.
        shipState();

        StartCoroutine("loadingEnd");
    }

    void shipState()
    {
        // Stage 1 shows buttons 0 and 1, stage 2 shows buttons 0 to 2 and stage 3 shows buttons 0
        // to 3. Stage 0 shows none and flips to the level list, and any other stage changes
        // nothing.
        if (playerStage.stage == 1)
        {
            mainButtons[0].show();
            mainButtons[1].show();
        }
        else if (playerStage.stage == 2)
        {
            for (int i = 0; i <= 2; i++)
            {
                mainButtons[i].show();
            }
        }
        else if (playerStage.stage == 3)
        {
            for (int i = 0; i <= 3; i++)
            {
                mainButtons[i].show();
            }
        }
        else if (playerStage.stage == 0)
        {
            startGame();
        }
    }

    public void getLoginReward()
    {
        // The collider is disabled to block repeat taps until the reply arrives; an error reply
        // re-enables it.
        loginReward[loginRewardIndex].GetComponent<BoxCollider>().enabled = false;
        MainFacade.instance.SendNotification("connection_panel", true);
        HttpResponse.sendByJava("userDatas/getActivityReward.html", this.callBackAcitivity, new object[] { "userId=" + user.user_id});
    }

    void callBackAcitivity(string json)
    {
        MainFacade.instance.SendNotification("connection_panel",false);
        // Only the literal reply error is treated as failure; any other text is parsed as user
        // data.
        if (!json.Equals("error"))
        {
            GameObject gift = loginReward[loginRewardIndex].transform.GetChild(0).gameObject;
            int oldValue = user.diamonds;
            SimpleJSON.JSONNode resultNode = SimpleJSON.JSON.Parse(json);
            user = ((MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy")).takeBalances(EncapsulateUser.encapsulation(resultNode));
            // The reward is the change in balance; for example, 120 before and 170 after reports
            // 50.
            _getDiamonds = user.diamonds - oldValue;
            diamondsComplete();
        }
        else
        {
            loginReward[loginRewardIndex].GetComponent<BoxCollider>().enabled = true;
        }
    }

    private void diamondsComplete()
    {
        loginReward[loginRewardIndex].SetActive(false);
        logined[loginRewardIndex].SetActive(true);
        Destroy(newDiamonds, 0.1f);
        MainFacade.instance.SendNotification("out_panel", I18N.text(1131) + " " + _getDiamonds.ToString() + " " + I18N.text(1165));
        MainFacade.instance.SendNotification("consume");
    }

    void diamondEnd()
    {
        logined[loginRewardIndex].SetActive(true);
        loginReward[loginRewardIndex].SetActive(false);
    }

    void dragCtrl(bool canDrag)
    {
        GetComponent<DragRecognizer>().enabled = canDrag;
    }

    IEnumerator loadingEnd()
    {
        Debug.Log("main map loading end");
        // Waiting for the end of the frame lets the map render before loading_game false is sent.
        yield return new WaitForEndOfFrame();
        MainFacade.instance.SendNotification("loading_game", false);
    }

    public void tujian()
    {
        linkTujian = true;
        MainFacade.instance.SendNotification("tujian_panel", true);
    }

    public void package()
    {
        MainFacade.instance.SendNotification("prop_panel", new object[] { true });
    }

    public void startGame()
    {
        // This toggles, so a second call returns to the ship view.
        inShip = !inShip;
        changeTopState();
    }

    public void startEndless()
    {
        inShip = !inShip;
        changeTopState();
        // cls.limit runs as soon as the tween starts, without waiting for toShowLevel.
        cls.limit();
    }

    /// <summary>
    /// 育苗
    /// </summary>
    public void breed()
    {
        // Zeroes the breed counter so that changeNew hides the marker on button 2.
        PlayerPrefs.SetInt("breed", 0);
        mainButtons[2].changeNew("breed");
        MainFacade.instance.SendNotification("breeding", true);
    }

    /// <summary>
    /// 遗传工坊
    /// </summary>
    public void gene()
    {
        // Zeroes the gene counter so that changeNew hides the marker on button 3.
        PlayerPrefs.SetInt("gene", 0);
        mainButtons[3].changeNew("gene");
        MainFacade.instance.SendNotification("fishescodes_panel", true);
    }

    public void engine()
    {
        jetCtrl.jet();
        cshake.setShakeCamera(1);
        NGUITools.PlaySound(Resources.Load("sounds/hongming", typeof(AudioClip)) as AudioClip , GameMain.soundVol);
    }

    private void changeTopState()
    {
        if (inShip)
        {
            Debug.Log("ship");
            topArrow.eulerAngles = new Vector3(0, 0, 90);
            topLabel.text = I18N.text(1219);
            // Both views keep their x and move only on y. The shown view goes to 0, and the other
            // sits 1100 units away: up for the levels, down for the ship.
            TweenPosition.Begin(ship.gameObject, moveTime, new Vector3(ship.localPosition.x, 0, 0));
            TweenPosition.Begin(levels.gameObject, moveTime, new Vector3(levels.localPosition.x, 1100, 0));
            // The level list is hidden at once rather than faded; only toShowLevel restores its
            // alpha.
            cls.GetComponent<UIPanel>().alpha = 0;
            UILayer.removePanel("Strength");
            UILayer.addPanel("prefabs/MainButtons");
        }
        else
        {
            Debug.Log("choose level");
            topLabel.text = I18N.text(1238);
            topArrow.eulerAngles = new Vector3(0, 0, -90);
            TweenPosition.Begin(ship.gameObject, moveTime, new Vector3(ship.localPosition.x, -1100, 0));
            TweenPosition.Begin(levels.gameObject, moveTime, new Vector3(levels.localPosition.x, 0, 0));
            // The level list stays transparent until the tween has finished, and toShowLevel then
            // fills it in.
            Invoke("toShowLevel", moveTime);
            UILayer.addPanel("prefabs/Strength");
            UILayer.removePanel("MainButtons");
        }
    }

    void toShowLevel()
    {
        cls.GetComponent<UIPanel>().alpha = 1;
        cls.toShowLevel();
    }

    void OnDrag(DragGesture gesture)
    {
    }

    public void receiveNotice(PureMVC.Interfaces.INotification notification)
    {
        string type = notification.Name;
        switch (type)
        {
            case "tujian_loaded":
                if (!linkTujian)
                {
                    MainFacade.instance.SendNotification("breeding", true);
                }
                break;
            case "tujian_click":
                mainButtons[0].changeNew("tujian");
                break;
        }
    }

    public IList<string> noticeList()
    {
        return list;
    }
}
