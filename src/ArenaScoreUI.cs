/*
 * Draws an arena scoreboard every frame. It shows the player's remaining life and the time left,
 * copies the report list from GameManager, and ranks the copy by kills. It then fills three fixed
 * leader rows, plus an extra row for the player when they rank below third.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ArenaScoreUI : MonoBehaviour
{
    public GameObject timeObj;
    public GameObject lifeObj;
    public GameObject top1Obj;
    public GameObject top2Obj;
    public GameObject top3Obj;
    public GameObject topSelfObj;

    /// <summary>
    /// The normal and player-highlight row backgrounds, loaded from Resources in Start and swapped
    /// by UpdateItemByTop.
    /// </summary>
    private Sprite defaltTopBg;
    private Sprite selfTopBg;
    void Start()
    {
        defaltTopBg = Resources.Load<Sprite>("UI/Common/round_bg1");
        selfTopBg = Resources.Load<Sprite>("UI/Common/round_bg2");
    }

    // Update is called once per frame
    void Update()
    {
        lifeObj.GetComponent<Text>().text = "life: " + GameManager.Instance.PlayerLeftLife();
        timeObj.GetComponent<Text>().text = GameManager.Instance.leftTime > 0 ? "Time: " + GameManager.Instance.leftTime : "Time up";
        // Sorting a copy leaves the collection returned by GetReportInfo in its own order.
        List<CarInfoItem> sortedItems = new List<CarInfoItem>(GameManager.Instance.GetReportInfo());
        sortedItems.Sort(CompareByKilled);

        // This stays 0 when no item has isPlayer set, so the first row is then drawn highlighted.
        // With several player items, the last one found wins.
        int selfTopIndex = 0;
        for (int i = 0; i < sortedItems.Count; i++)
        {
            if (sortedItems[i].isPlayer)
            {
                selfTopIndex = i;
            }
        }

        UpdateItemByTop(sortedItems, 0, top1Obj, 0 == selfTopIndex);
        UpdateItemByTop(sortedItems, 1, top2Obj, 1 == selfTopIndex);
        UpdateItemByTop(sortedItems, 2, top3Obj, 2 == selfTopIndex);

        // A player ranked fourth or lower, for example at index 5, gets the extra row labelled
        // "6.". Otherwise that row is hidden.
        if (selfTopIndex > 2)
        {
            UpdateItemByTop(sortedItems, selfTopIndex, topSelfObj, true);
            topSelfObj.SetActive(true);
        }
        else
        {
            topSelfObj.SetActive(false);
        }
    }

    private void OnEnable()
    {
        lifeObj.GetComponent<Text>().text = "life: " + GameManager.Instance.PlayerLeftLife();
        timeObj.GetComponent<Text>().text = "Time: " + GameManager.Instance.leftTime;
    }

    /// <summary>
    /// Orders by kills, highest first. On equal kills the smaller lastUpdateKillTime comes first:
    /// with both cars at 3 kills, the one whose time is 10 ranks above the one at 12.
    /// </summary>
    private int CompareByKilled(CarInfoItem carInfo1, CarInfoItem carInfo2)
    {
        if (carInfo1.killed != carInfo2.killed)
        {
            return carInfo2.killed.CompareTo(carInfo1.killed);
        }
        else
        {
            return carInfo1.lastUpdateKillTime.CompareTo(carInfo2.lastUpdateKillTime);
        }
    }

    private void UpdateItemByTop(List<CarInfoItem> carInfoItems, int top, GameObject topObj, bool isPlayer)
    {
        Text topName = topObj.transform.Find("Name").GetComponent<Text>();
        Text killCount = topObj.transform.Find("Kill").GetComponent<Text>();
        Image topImage = topObj.GetComponent<Image>();
        // Ranks past the end of the list show "-" and 0 kills, for example third place when only
        // two cars are reported.
        CarInfoItem carInfo = carInfoItems.Count > top ? carInfoItems[top] : null;
        string name = carInfo != null ? carInfo.Name : "-";
        string kill = carInfo != null ? $"{carInfo.killed}" : "0";

        topName.text = (top + 1) + "." + name;
        killCount.text = kill;

        if (isPlayer)
        {
            topImage.sprite = selfTopBg;
            killCount.color = new Color(0.6627451f, 0.14901961f, 0.14901961f);
        }
        else
        {
            topImage.sprite = defaltTopBg;
            killCount.color = Color.white;
        }
        topName.color = killCount.color;

    }
}
