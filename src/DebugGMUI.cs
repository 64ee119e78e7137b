/*
 * Drives a debug panel that edits saved progress through SaveManager and applies it at once. When
 * OpenDebug opens the item panel, it fills each input field from the current saved values. Each
 * action closes the panel, reads its field and saves through SaveManager, then reloads the game or
 * rebuilds the UI so the change shows. The proxy address is kept both in SaveManager and in
 * PlayerPrefs under "ipprot", and Start restores it from PlayerPrefs.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DebugGMUI : MonoBehaviour
{
    public GameObject levelObj;
    public GameObject itemsObj;
    public GameObject removeAdBtn;
    public GameObject playerLevelObj;
    public GameObject coinObj;
    public GameObject proxyObj;
    public GameObject levelTipObj;
    public GameObject moneyObj;    

    // Start is called before the first frame update
    void Start()
    {
        // The hint shows the valid map index range, from 0 to one less than the number of level
        // scenes.
        levelTipObj.GetComponent<Text>().text = "地图编号(0~" + (GameManager.Instance.levelScenes.Length - 1) + ")";
        if (PlayerPrefs.GetString("ipprot") != null)
        {
            proxyObj.GetComponent<InputField>().text = PlayerPrefs.GetString("ipprot");
            SaveManager.Instance.debugProxyAddress = PlayerPrefs.GetString("ipprot");
        }
    }

    // Update is called once per frame
    void Update()
    {
        removeAdBtn.GetComponentInChildren<Text>().text = PurchaseManager.isNoAds ? "已付费" : "未付费";
    }

    public void OpenDebug()
    {
        // The toggle works from the current state, so the same button both opens and closes the
        // panel.
        itemsObj.SetActive(!itemsObj.activeInHierarchy);
        if (itemsObj.activeInHierarchy)
        {
            levelObj.GetComponent<InputField>().text = "" + SaveManager.Instance.scenesIndex;
            playerLevelObj.GetComponent<InputField>().text = "" + SaveManager.Instance.playerLevel;
            coinObj.GetComponent<InputField>().text = "" + SaveManager.Instance.coinCount;
            proxyObj.GetComponent<InputField>().text = SaveManager.Instance.debugProxyAddress;
            moneyObj.GetComponent<InputField>().text = "" + SaveManager.Instance.moneyCount;
        }
    }

    public void LevelChangeAction()
    {
        itemsObj.SetActive(false);
        string levelString = levelObj.GetComponent<InputField>().text;
        // Blank input keeps the saved value and skips the reload. Text that is not an integer
        // makes int.Parse throw before anything is saved.
        if (levelString != "" && levelString != null && levelString.Length > 0)
        {
            int level = int.Parse(levelString);
            SaveManager.Instance.SaveScenesIndex(level);            
            GameManager.Instance.DebugReload();
        }
    }
    public void PlayerLevelChangeAction()
    {
        itemsObj.SetActive(false);
        string levelString = playerLevelObj.GetComponent<InputField>().text;
        if (levelString != "" && levelString != null && levelString.Length > 0)
        {
            int level = int.Parse(levelString);
            SaveManager.Instance.SavePlayerLevel(level);
            GameManager.Instance.DebugReload();
        }
    }
    public void PlayerCoinAction()
    {
        itemsObj.SetActive(false);
        string coinString = coinObj.GetComponent<InputField>().text;
        if (coinString != "" && coinString != null && coinString.Length > 0)
        {
            int coins = int.Parse(coinString);
            SaveManager.Instance.SaveCoinCount(coins);
            // Destroys all UI and recreates it for the current game state, so it is drawn again
            // after the coin count is saved.
            UIManager.Instance.DebugDestoryAllUI();
            UIManager.Instance.UpdateGameState(GameManager.Instance.gameState);
        }
    }
    public void DeleteAllData()
    {
        itemsObj.SetActive(false);
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        GameManager.Instance.DebugReload();
    }
    public void VictoryAction()
    {
        itemsObj.SetActive(false);
        // Victory is forced only while a round is being played. In any other state the call just
        // closes the panel.
        if (GameManager.Instance.gameState == GameState.GameStatePlaying)
        {
            GameManager.Instance.DebugVictory();
        }
    }
    public void RemoveAdsAction()
    {
        // Both branches flip isNoAds and leave the banner shown only when isNoAds ends up false.
        // True becomes false with the banner on; false becomes true with the banner off.
        if (PurchaseManager.isNoAds)
        {
            PurchaseManager.isNoAds = !PurchaseManager.isNoAds;
            AdsManager.Instance.SwitchBanner(!PurchaseManager.isNoAds);
            
        }
        else
        {
            AdsManager.Instance.SwitchBanner(PurchaseManager.isNoAds);
            PurchaseManager.isNoAds = !PurchaseManager.isNoAds;
        }
        PlayerPrefs.SetString("noads", PurchaseManager.isNoAds ? "true" : "false");
        itemsObj.SetActive(false);
    }
    public void SetProxyAddress()
    {
        // The address goes to three places: SaveManager's field, its own save call, and the
        // "ipprot" key that Start reads back.
        SaveManager.Instance.debugProxyAddress = proxyObj.GetComponent<InputField>().text;
        SaveManager.Instance.SaveDebugProxyAddress(proxyObj.GetComponent<InputField>().text);
        PlayerPrefs.SetString("ipprot", proxyObj.GetComponent<InputField>().text);
        itemsObj.SetActive(false);
    }

    public void SetMoney()
    {
        // Empty or non-numeric input makes int.Parse throw, which leaves the panel open and
        // nothing saved.
        int money = int.Parse(moneyObj.GetComponent<InputField>().text);
        SaveManager.Instance.moneyCount = money;
        SaveManager.Instance.SaveMoneyCount(money);
        // The waiting screen's money label is set directly, because no UI rebuild follows here as
        // it does in PlayerCoinAction.
        UIManager.Instance.GetWaitingUI().moneyText.text = money.ToString();
        itemsObj.SetActive(false);
    }
}
