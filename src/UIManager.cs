/*
 * Switches the scene's UI between game states by instantiating and destroying prefab copies, and
 * opens or closes arena, reward, revive, car-picking and season overlays. UpdateGameState maps a
 * GameState to a list of prefabs, using the current GameManager mode for score and result screens,
 * and UpdateUIActive reconciles that list with the copies it already tracks by matching object
 * names. The tracked list is shared state: GetWaitingUI searches it, and the overlay methods hide
 * the waiting screen found there while an overlay is open. Loading, HUD and alert messages all go
 * through the HUDUI component on hud.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIManager : MonoBehaviour
{
    //可用的UI列表
    List<GameObject> activeUIList = new List<GameObject>();
    
    //等待页
    [Header("等待页")]
    public GameObject waitingPrefab;
    //即将开始页
    [Header("即将开始页")]
    public GameObject readyingPrefab;
    //胜利页
    [Header("胜利页")]
    public GameObject victoryPrefab;
    // 积分页
    [Header("积分页")]
    public GameObject scorePrefab;
    //竞技场积分页面
    [Header("竞技场积分页")]
    public GameObject arenaScorePrefab;
    //结果页面
    [Header("结果页面")]
    public GameObject resultPrefab;
    //设置页面
    [Header("设置页面")]
    public GameObject settingPrefab;
    //竞技场结果页面
    [Header("竞技场结果页面")]
    public GameObject arenaResultPrefab;
    //竞技场列表页下的选择落地点页面
    private GameObject arenaListObj;
    //选择车型页面
    [Header("选择车型页面")]
    public GameObject pickCarObj;
    //车方向接收事件页面
    [Header("车方向接收事件页面")]
    public GameObject playerEventObj;
    /// <summary>
    /// Must carry a HUDUI component; ToggleLoading, ShowHud and ShowAlert fetch it on every call.
    /// </summary>
    [Header("loading")]
    public GameObject hud;
    
    //开始加载
    [HideInInspector]
    public bool hasReady;
    //已看广告继续玩
    [HideInInspector]
    public bool hasContinue;
    //奖励广告预制体
    private GameObject arenaRewardObj;
    
    //赛季积分页
    [Header("赛季积分页")]
    public GameObject seasonScorePrefab;
    //赛季结算页
    [Header("赛季结算页")]
    public GameObject seasonResultPrefab;
    // 赛季选择页面
    private GameObject seasonSelectObj;
    // 赛季等待落地页
    private GameObject seasonReadyObj;

    /// <summary>
    /// Set in Awake, so it is null before this component wakes.
    /// </summary>
    public static UIManager Instance { get; private set; }  //将一个类设置为单例  

    private void Awake()
    {
        Instance = this;
    } 

    //根据类型 显示展示的页面 并删除其他页面
    public void UpdateGameState(GameState state)
    {
        // States not listed leave the current UI unchanged. Each case builds a new list because
        // UpdateUIActive removes entries from the list it receives.
        switch (state)
        {
            case GameState.GameStateWaiting:
                UpdateUIActive(new List<GameObject> {waitingPrefab});
                break;
            case GameState.GameStateReadying:
                UpdateUIActive(new List<GameObject> {readyingPrefab, GetScorePrefab()});
                break;
            case GameState.GameStatePlaying:
                UpdateUIActive(new List<GameObject> {GetScorePrefab()});
                break;
            case GameState.GameStateVictory:
                UpdateUIActive(new List<GameObject> {victoryPrefab, GetScorePrefab()});
                break;
            case GameState.GameStateResult:
                UpdateUIActive(new List<GameObject> {GetResultPrefab()});
                break;
        }
    }

    //根据模式获取积分页预制体
    private GameObject GetScorePrefab()
    {
        // Read at call time, so the mode must be set before the state changes; any mode not listed
        // falls back to the normal score prefab.
        switch (GameManager.Instance.gameMode)
        {
            case GameMode.GameModeNormal:
                return scorePrefab;
            case GameMode.GameModeArena1:
                return arenaScorePrefab;
            case GameMode.GameModeSeason:
                return seasonScorePrefab;
        }

        return scorePrefab;
    }

    //根据模式获取结果页预制体
    private GameObject GetResultPrefab()
    {
        switch (GameManager.Instance.gameMode)
        {
            case GameMode.GameModeNormal:
                return resultPrefab;
            case GameMode.GameModeArena1:
                return arenaResultPrefab;
            case GameMode.GameModeSeason:
                return seasonResultPrefab;
        }

        return resultPrefab;
    }

    //更新，显示actives，删除其他ui,再显示actives
    void UpdateUIActive(List<GameObject> actives)
    {
        // Example: with [Waiting] tracked, Readying requests [Readying, Score], so Waiting is
        // destroyed and both prefabs are instantiated. Playing then requests [Score]: the Score
        // copy is kept, Readying is destroyed and nothing new is created.
        List<GameObject> activeUIs = new List<GameObject>();
        for (int i = 0; i < activeUIList.Count; i++)
        {
            var item = activeUIList[i];
            bool has = false;
            for (int j = 0; j < actives.Count; j++)
            {
                // Matching is by name only, which works because copies are renamed to their
                // prefab's name below; each kept copy consumes one entry, so whatever remains in
                // actives still needs instantiating.
                if (actives[j].name.Equals(item.name))
                {
                    has = true;
                    actives.RemoveAt(j); //从列表中残馀一部分需要激活的ui
                    break;
                }
            }

            if (!has)
            {
                Destroy(item); //删除多余不需要的ui
            }
            else
            {
                activeUIs.Add(item);
            }
        }

        // Destroy takes effect later in the frame, so the list is rebuilt from kept copies only
        // and never holds the ones just destroyed.
        activeUIList = new List<GameObject>(activeUIs);
        for (int i = 0; i < actives.Count; i++)
        {
            var item = actives[i];
            var go = Instantiate(item);
            // Drops Unity's (Clone) suffix so the next reconciliation can match this copy against
            // its prefab.
            go.name = item.name;
            activeUIList.Add(go); //将需要的ui激活
        }
    }

    //展示加载页
    public void ToggleLoading(bool show)
    {
        hud.GetComponent<HUDUI>().ToggleVisible(show, HUDCategory.HUDCategoryWaiting,"");
    }

    public void ShowHud(HUDCategory category)
    {
        hud.GetComponent<HUDUI>().ToggleVisible(true, category, "");
    }

    public void ShowAlert(string content)
    {
        hud.GetComponent<HUDUI>().ToggleVisible(true, HUDCategory.HUDCategoryAlert,content);
    }
    
    //显示竞技场列表页
    public void ShowArenaList()
    {
        // Does nothing unless a tracked screen has a WaitingUI component, so it only opens in a
        // state whose UI includes one, such as Waiting.
        WaitingUI waitingUI = GetWaitingUI();
        if (waitingUI != null)
        {
            waitingUI.gameObject.SetActive(false);
            arenaListObj = Instantiate(Resources.Load<GameObject>("Prefab/UI/ArenaList"));
        }
    }
    //关闭竞技场列表页
    public void CloseArenaList()
    {
        WaitingUI waitingUI = GetWaitingUI();
        if (waitingUI != null)
        {
            waitingUI.gameObject.SetActive(true);
            Destroy(arenaListObj);
        }
    }
    //显示竞技场奖励页
    public void ShowRewardView()
    {
        // Requires an open arena list from ShowArenaList; the list is only hidden, not destroyed,
        // while the reward view is shown.
        arenaListObj.SetActive(false);
        arenaRewardObj = Instantiate(Resources.Load<GameObject>("Prefab/UI/RewardAD"));
    }
    //关闭竞技场奖励页
    public void CloseRewardView(bool doContinue)
    {
        Destroy(arenaRewardObj);
        // Continuing destroys the arena list without reactivating the waiting screen; declining
        // shows the arena list again.
        if (doContinue)
        {
            Destroy(arenaListObj);
        }
        else
        {
            arenaListObj.SetActive(true);
        }
    }
    //显示复活页面
    public void ShowReviveTime()
    {
        Instantiate(Resources.Load<GameObject>("Prefab/UI/ReviveTime"));
    }

    //显示选择车页面
    public void TogglePickCarView()
    {
        // The waiting screen and the direction-event object take the opposite of the car picker's
        // visibility, but only when a waiting screen is tracked.
        pickCarObj.SetActive(!pickCarObj.activeInHierarchy);
        WaitingUI waitingUI = GetWaitingUI();
        if (waitingUI != null)
        {
            waitingUI.gameObject.SetActive(!pickCarObj.activeInHierarchy);
            playerEventObj.SetActive(!pickCarObj.activeInHierarchy);
        }
    }

    public WaitingUI GetWaitingUI()
    {
        for (int i = 0; i < activeUIList.Count; i++)
        {
            Debug.Log("<color=red>找寻WaitingUI</color>");
            // Returns the first tracked object that has a WaitingUI component, or null when none
            // does.
            WaitingUI waitingUI = activeUIList[i].GetComponent<WaitingUI>();
            if (waitingUI != null)
            {
                return waitingUI;
            }
        }

        return null;
    }

    /**
     * 销毁所有页面
     */
    public void DebugDestoryAllUI()
    {
        for (int i = 0; i < activeUIList.Count; i++)
        {
            Destroy(activeUIList[i]);
        }

        if (arenaListObj != null)
        {
            Destroy(arenaListObj);
        }

        if (arenaRewardObj)
        {
            Destroy(arenaRewardObj);
        }
        // pickCarObj is a scene object, so it is hidden instead of destroyed.
        pickCarObj.SetActive(false);
        // With the list emptied, the next UpdateGameState instantiates every requested prefab
        // anew.
        activeUIList = new List<GameObject>();
    }
    
    //显示赛季选择页面
    public void ShowSeasonSelect()
    {
        // Follows the arena list pattern: it opens only when a waiting screen is tracked, and
        // hides that screen while open.
        WaitingUI waitingUI = GetWaitingUI();
        if (waitingUI != null)
        {
            waitingUI.gameObject.SetActive(false);
            seasonSelectObj = Instantiate(Resources.Load<GameObject>("Prefab/UI/Season2Select"));
        }
    }
    //关闭赛季选择页面
    public void CloseSeasonSelect()
    {
        WaitingUI waitingUI = GetWaitingUI();
        if (waitingUI != null)
        {
            waitingUI.gameObject.SetActive(true);
            Destroy(seasonSelectObj);
        }
    }

    //显示赛季选项卡页面
    public void ShowSeasonReady()
    {
        WaitingUI waitingUI = GetWaitingUI();
        if (waitingUI != null)
        {
            waitingUI.gameObject.SetActive(false);
            seasonReadyObj = Instantiate(Resources.Load<GameObject>("Prefab/UI/Season2Ready"));
        }
    }
    //关闭赛季选项卡页面
    public void CloseSeasonReady()
    {
        WaitingUI waitingUI = GetWaitingUI();
        if (waitingUI != null)
        {
            waitingUI.gameObject.SetActive(true);
            Destroy(seasonReadyObj);
        }
    }
}
