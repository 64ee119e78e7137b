/*
 * Runs the lobby screen before a match. Start wires the buttons and the name field to handlers,
 * which pass the work to the GameManager, UIManager, SaveManager and StatServer singletons. Update
 * polls the saved player level each frame and rebuilds the rank label, colour and icon only when
 * that level changes. OnEnable restores the name, moves the bottom panel on iPhone X, and plays
 * any pending coin change: a label flies to the coin box, then the total counts up. The season
 * entry checks the network, a loaded ad config and the unlock level before it picks a screen.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

public class WaitingUI : MonoBehaviour
{
    [Header("开始")]
    public GameObject playBtn;
    [Header("移除广告")]
    public GameObject removeAdBtn;
    [Header("设置")]
    public GameObject setBtn;
    [Header("段位")]
    public GameObject levelBox;
    [Header("段位名称")]
    public GameObject levelText;
    [Header("段位图标")]
    public GameObject levelImage;
    [Header("名字输入域")]
    public GameObject nameInput;
    [Header("底部布局")]
    public Transform bottomPannel;
    [Header("竞技场入口")]
    public GameObject arenaObj;
    [Header("金币节点")]
    public GameObject coinBox;
    [Header("金币")]
    public GameObject coinObj;
    [Header("皮肤上一个")]
    public GameObject skinLeftBtn;
    [Header("皮肤下一个")]
    public GameObject skinRightBtn;
    [Header("金钱")]
    public Text moneyText;
    [Header("赛季模式入口")]
    public GameObject seasonObj;
    [Header("养成系统入口")]
    public GameObject devObj;
    [Header("段位不足")]
    public GameObject notLevels;
    [Header("没有网络")]
    public GameObject notNetwork;
    public GameObject animationCoinBox;
    public GameObject animationCoin;
    [Header("金币")]
    public GameObject Moneys;
    /// <summary>
    /// Starts at 0, so the first Update refreshes the rank display unless the saved level is also
    /// 0; in that case the display stays as authored until the level changes.
    /// </summary>
    private int playerLevelID;
    private CarLevelItem currentPlayerLevel;
    /// <summary>
    /// Created on first use with auto-kill off, so it survives completion and later count-up tweens
    /// are appended to the same sequence across enables.
    /// </summary>
    private Sequence mScoreSequence;
    private void Start()
    {
        Button _playBtn = playBtn.GetComponent<Button>();
        Button _removeAdBtn = removeAdBtn.GetComponent<Button>();
        Button _setBtn = setBtn.GetComponent<Button>();
        InputField _nameInput = nameInput.GetComponent<InputField>();

        Button _skinLeftBtn = skinLeftBtn.GetComponent<Button>();
        Button _skinRightBtn = skinRightBtn.GetComponent<Button>();

        _playBtn.onClick.AddListener(PlayAction);
        _setBtn.onClick.AddListener(SettingAction);
        _removeAdBtn.onClick.AddListener(RemoveAdsAction);
        // The edited string is ignored here because InputAction reads the text straight from the
        // field.
        _nameInput.onEndEdit.AddListener((string value) => { InputAction(); });
        _skinLeftBtn.onClick.AddListener(() => {
            SkinAction(false);
        });
        _skinRightBtn.onClick.AddListener(() => {
            SkinAction(true);
        });

        arenaObj.SetActive(false);
        Debug.Log("重置");
        GameManager.Instance.Resets();
        seasonObj.SetActive(true);
        devObj.SetActive(true);
        Moneys.gameObject.SetActive(true);
        moneyText.text = SaveManager.Instance.moneyCount.ToString();
    }

    public void isOpenNewModel(bool isopen)
    {
        if (isopen)
        {
            devObj.gameObject.SetActive(true);
            seasonObj.gameObject.SetActive(true);
        }

    }

    private void Update()
    {
        // Runs every frame, so the remove-ads button stays hidden even if other code shows it.
        removeAdBtn.SetActive(false);
        if (playerLevelID != SaveManager.Instance.playerLevel)
        {
            playerLevelID = SaveManager.Instance.playerLevel;
            Image levelIcon = levelImage.GetComponent<Image>();
            currentPlayerLevel = CarLevelItem.GetCarLevel(SaveManager.Instance.playerLevel);
            if (currentPlayerLevel != null)
            {
                Text levelTextComponent = levelText.GetComponent<Text>();
                levelTextComponent.text = currentPlayerLevel.grade;
                // The font string holds 0–255 channels as "R,G,B". For example, "255,128,0"
                // becomes (1, about 0.502, 0). A non-numeric part makes Int32.Parse throw, and
                // fewer than three parts throws on the index.
                string[] rgb = currentPlayerLevel.font.Split(',');
                levelTextComponent.color = new Color(Int32.Parse(rgb[0]) / 255f, Int32.Parse(rgb[1]) / 255f, Int32.Parse(rgb[2]) / 255f);
                levelIcon.sprite = Resources.Load<Sprite>("UI/Wating/ranklevel_" + currentPlayerLevel.icon);
            }
        }
    }

    private void OnEnable()
    {
        nameInput.GetComponent<InputField>().text = SaveManager.Instance.playerName;
        if (NativeBridge.ISIphoneX())
        {
            bottomPannel.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 761, 0);
        }

        // The delta is consumed here by resetting it to 0, so the animation plays only once per
        // stored change.
        if (SaveManager.Instance.coinChangeValue != 0)
        {
            int changeValue = SaveManager.Instance.coinChangeValue;
            // Shows the total before the change first. With coinCount 150 and a change of 50, the
            // label starts at 100.
            UpdateCoin(SaveManager.Instance.coinCount - changeValue);
            SaveManager.Instance.coinChangeValue = 0;
            // Negative numbers already carry a minus sign, so only positive ones get a "+": 50
            // shows "+50" and -20 shows "-20".
            animationCoin.GetComponent<Text>().text = (changeValue > 0 ? "+" : "") + changeValue;

            animationCoinBox.SetActive(true);
            animationCoinBox.transform.localPosition = Vector3.zero;
            // Waits 0.5 s, then moves the label to the coin box's world position over 0.5 s before
            // the count-up starts.
            animationCoinBox.transform.DOMove(coinBox.transform.position, 0.5f).SetEase(Ease.OutQuart).SetDelay(0.5f).OnComplete(() =>
            {
                animationCoinBox.SetActive(false);
                if (mScoreSequence == null)
                {
                    mScoreSequence = DOTween.Sequence();
                    mScoreSequence.SetAutoKill(false);
                }
                // Tweens a float from the old total to the new one over 0.6 s and floors each
                // step. For example, 100 to 150 shows whole numbers rising to 150. coinCount is
                // read when this callback runs.
                mScoreSequence.Append(DOTween.To((value) =>
                {
                    UpdateCoin((int)Math.Floor(value));
                }, SaveManager.Instance.coinCount - changeValue, SaveManager.Instance.coinCount, 0.6f));
            });
        }
        else
        {
            UpdateCoin(SaveManager.Instance.coinCount);
        }

    }
    private void UpdateCoin(int coins)
    {
        coinObj.GetComponent<Text>().text = $"{coins}";
    }

    public void SkinAction(bool next)
    {
        GameManager.Instance.ChangePlayerCarSkin(next);
    }

    public void ArenaPlayAction()
    {
        UIManager.Instance.ShowArenaList();
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    public void PlayAction()
    {
        StatServer.Instance.BeginGame(1);
        GameManager.Instance.gameMode = GameMode.GameModeNormal;
        // Sets the mode and the ready flag only; the match itself is not started here.
        UIManager.Instance.hasReady = true;
    }
    /// <summary>
    /// 打开游戏设置界面
    /// </summary>
    public void SettingAction()
    {
        // Each press creates a new copy of the settings prefab.
        Instantiate(UIManager.Instance.settingPrefab);
    }
    /// <summary>
    /// 切换车辆界面
    /// </summary>
    public void PickCar()
    {
        UIManager.Instance.TogglePickCarView();
    }
    /// <summary>
    /// 名称输入
    /// </summary>
    public void InputAction()
    {
        InputField _nameInput = nameInput.GetComponent<InputField>();
        string playerName = _nameInput.text;
        // The name is sent to StatServer from SaveManager after saving, not from the raw field
        // text.
        SaveManager.Instance.SavePlayerName(playerName);
        StatServer.Instance.NickName(SaveManager.Instance.playerName);
    }
    public void LevelUp()
    {
    }
        public void RemoveAdsAction()
    {
        print("<color=yellow>移除广告</color>");
        GameManager.Instance.RemoveAds();
    }

    public void SeasonPlayAction()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // This if has no braces, so the else below pairs with the level check. If the ad
            // config has not been fetched yet, a tap does nothing and shows no message.
            if (AdServer.adConfigGetAlready)
                if (SaveManager.Instance.playerLevel >= Convert.ToInt32(AdServer.adConf.seasonUnlockLevel))
                {
                    Debug.Log("符合段位");
                    int seasonTeam = GameManager.Instance.GetSeasonTeam();
                    //每次打开
                    GameManager.Instance.UpdateSeasonTeamScore(0, 0);
                    // A team value of 0 opens team selection; any other value goes straight to the
                    // ready screen.
                    if (seasonTeam == 0)  //未打开过游戏
                    {

                        UIManager.Instance.ShowSeasonSelect();

                    }
                    else
                    {
                        UIManager.Instance.ShowSeasonReady();
                    }
                }
                else
                {

                    Debug.Log("不符合段位");
                    // The unlock level is turned into its grade name so the message names the rank
                    // the player must reach.
                    string requestLevel = CarLevelItem.GetCarLevel(Convert.ToInt32(AdServer.adConf.seasonUnlockLevel)).grade;
                    notLevels.gameObject.SetActive(true);
                    // The message is written to the Text on the panel's first child.
                    notLevels.transform.GetChild(0).gameObject.GetComponent<Text>().text = "Need to reach " + requestLevel + "!\nPlay the classic mode to upgrade Ranking.";
                }
        }
        else {
            notNetwork.gameObject.SetActive(true);
        }
    }

    public void SeasonSelectAction()
    {
        UIManager.Instance.ShowSeasonSelect();
    }

    public void SeasonReadyAction()
    {
    }



    public void Debugs()
    {
        Debug.Log("挣钱是一种能力，花钱是一种技术，我能力有限，但技术高超");
    }
}
