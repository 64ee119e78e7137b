using UnityEngine;
using UnityEngine.UI;
using System.Collections;
/// <summary>
/// Runs the upgrade screen for three car parts: engine, tire and armor. Each part has a level kept
/// in SaveManager, and going up from level L costs 50·L² − 50·L + 100 gold. Start shows the current
/// levels and costs. Each upgrade button checks the saved money and starts a count-down animation
/// of the money label. It then saves the new money and level, refreshes the labels, reports to
/// StatServer and tells the player car to apply the upgrade.
/// </summary>
public class DevelopUI : MonoBehaviour
{
    PlayerCar playerCar;

    [Header("首页金钱")]
    public Text moneyText;
    [Header("引擎等级")]
    public Text engineLevelText;
    [Header("引擎升级金钱")]
    public Text engineMoneyText;
    [Header("轮胎等级")]
    public Text tireLevelText;
    [Header("轮胎升级金钱")]
    public Text tireMoneyText;
    [Header("装甲等级")]
    public Text armorLevelText;
    [Header("装甲升级金钱")]
    public Text armorMoneyText;


    private void OnEnable()
    {
        // Needs an object named exactly PlayerCar(Clone) in the scene when this is enabled.
        // Otherwise GameObject.Find returns null and this line throws.
        playerCar = GameObject.Find("PlayerCar(Clone)").gameObject.GetComponent<PlayerCar>();
    }
    void Start()
    {
        //获得等级
        int enginelevel = SaveManager.Instance.devEngineLevel;
        int tirelevel = SaveManager.Instance.devTireLevel;
        int armorlevel = SaveManager.Instance.devArmorLevel;

        Debug.Log("devEngineLevel:" + enginelevel);
        engineLevelText.text = enginelevel.ToString();
        // Uses the same cost formula as the buttons: levels 0 and 1 cost 100, level 2 costs 200
        // and level 3 costs 400.
        engineMoneyText.text = (50 * (enginelevel * enginelevel) - 50 * enginelevel + 100).ToString();
        tireLevelText.text = tirelevel.ToString();
        tireMoneyText.text = (50 * (tirelevel * tirelevel) - 50 * tirelevel + 100).ToString();
        armorLevelText.text = armorlevel.ToString();
        armorMoneyText.text = (50 * (armorlevel * armorlevel) - 50 * armorlevel + 100).ToString();
    }

    // Update is called once per frame
    void Update()
    {       
        
    }

    //引擎升级按钮
    public void LevelUpEngine()
    {
        int HaveMoney = SaveManager.Instance.moneyCount;
        int CurrentEngineLevel = SaveManager.Instance.devEngineLevel;
        // The cost for the current level, for example 400 at level 3. Money exactly equal to the
        // cost is enough.
        int UpgradeCost = 50 * (CurrentEngineLevel * CurrentEngineLevel) - 50 * CurrentEngineLevel + 100;

        if (HaveMoney >= UpgradeCost)
        {
            HaveMoney -= UpgradeCost;
            // The start value is read from SaveManager before SaveMoneyCount below overwrites it,
            // so the label counts down from the old amount.
            StartCoroutine(ModerateMoney(SaveManager.Instance.moneyCount, HaveMoney, moneyText));

            CurrentEngineLevel += 1;
            SaveManager.Instance.SaveMoneyCount(HaveMoney);
            Debug.Log("<color=blue> 当前的引擎等级为" + CurrentEngineLevel + "</color>");
            SaveManager.Instance.SaveDevEngineLevel(CurrentEngineLevel);
            engineLevelText.text = CurrentEngineLevel.ToString();
            engineMoneyText.text = (50 * (CurrentEngineLevel * CurrentEngineLevel) - 50 * CurrentEngineLevel + 100).ToString();

            // Part index 1 is passed for the engine, 2 for the tire and 3 for the armor, to both
            // the level report and the gold-cost report.
            StatServer.Instance.Strengthen(1, CurrentEngineLevel);
            StatServer.Instance.GoldCost(1, UpgradeCost);

            playerCar.PlayerUp(Up.devEngineLevel);
        }
        else
        {
            // When money is short nothing changes: there is no save, no animation and no report.
            Debug.Log("LevelUpEngine money short");
        }
    }

    //轮胎升级按钮
    public void LevelUpTire()
    {
        int HaveMoney = SaveManager.Instance.moneyCount;
        int CurrentTireLevel = SaveManager.Instance.devTireLevel;
        int UpgradeCost = 50 * (CurrentTireLevel * CurrentTireLevel) - 50 * CurrentTireLevel + 100;

        if (HaveMoney >= UpgradeCost)
        {
            HaveMoney -= UpgradeCost;
            StartCoroutine(ModerateMoney(SaveManager.Instance.moneyCount, HaveMoney, moneyText));

            CurrentTireLevel += 1;         
            SaveManager.Instance.SaveMoneyCount(HaveMoney);
            Debug.Log("<color=blue> 当前的装甲等级为" + CurrentTireLevel + "</color>");
            SaveManager.Instance.SaveDevTireLevel(CurrentTireLevel);
            tireLevelText.text = CurrentTireLevel.ToString();
            tireMoneyText.text = (50 * (CurrentTireLevel * CurrentTireLevel) - 50 * CurrentTireLevel + 100).ToString();

            StatServer.Instance.Strengthen(2, CurrentTireLevel);
            StatServer.Instance.GoldCost(2, UpgradeCost);

            playerCar.PlayerUp(Up.devTireLevel);
        }
        else
        {
            // As in the other buttons, the tire level and money stay as they were.
            Debug.Log("LevelUpTire money short");
        }
    }

    //装甲升级按钮
    public void LevelUpArmor()
    {
        int HaveMoney = SaveManager.Instance.moneyCount;
        int CurrentArmorLevel = SaveManager.Instance.devArmorLevel;
        int UpgradeCost = 50 * (CurrentArmorLevel * CurrentArmorLevel) - 50 * CurrentArmorLevel + 100;

        if (HaveMoney >= UpgradeCost)
        {
            HaveMoney -= UpgradeCost;
            StartCoroutine(ModerateMoney(SaveManager.Instance.moneyCount, HaveMoney, moneyText));

            CurrentArmorLevel += 1;
            SaveManager.Instance.SaveMoneyCount(HaveMoney);
            Debug.Log("<color=blue> 当前的轮胎等级为" + CurrentArmorLevel + "</color>");
            SaveManager.Instance.SaveDevArmorLevel(CurrentArmorLevel);
            armorLevelText.text = CurrentArmorLevel.ToString();
            armorMoneyText.text = (50 * (CurrentArmorLevel * CurrentArmorLevel) - 50 * CurrentArmorLevel + 100).ToString();

            StatServer.Instance.Strengthen(3, CurrentArmorLevel);
            StatServer.Instance.GoldCost(3, UpgradeCost);

            playerCar.PlayerUp(Up.devArmorLevel);
        }
        else
        {
            Debug.Log("LevelUpArmor money short");
        }
    }

    /// <summary>
    /// 通过循环，使文本内容从max慢慢降到min
    /// </summary>
    /// <param name="max">大值</param>
    /// <param name="min">小值</param>
    /// <param name="text">目标文本</param>
    /// <returns></returns>
    IEnumerator ModerateMoney(int max, int min, Text text)
    {
        int shownMoney = max;
        // Steps down in five equal parts every 0.03 s: 500 to 400 gives a step of 20, shown as
        // 480, 460, 440, 420, 400. Integer division drops the remainder, so 500 to 393 steps by
        // 21. That reaches 395 after five steps and 374 on the sixth, and the lines after the loop
        // then set exactly 393.
        int step = (max - min) / 5;
        // Counts down from max toward min; a difference under 5 gives a step of 0, so the loop
        // would never end.
        while (shownMoney > min)
        {
            yield return new WaitForSeconds(0.03f);
            shownMoney -= step;
            text.text = shownMoney + "";
        }
        // Replaces any overshoot on the label with the exact final amount and saves it.
        text.text = min + "";
        SaveManager.Instance.SaveMoneyCount(min);
        StopCoroutine(ModerateMoney(max, min,text));
    }
}
