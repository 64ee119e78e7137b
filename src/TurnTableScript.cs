/*
 * Runs an eight-slot prize wheel. Awake hooks endDraw to the RoundTable stop callback and lays out
 * rewards from the cached GameData.turnTableJsonNode, or requests the data and caches the reply. A
 * spin checks the shown balance against price, asks the server for a reward, deducts the price
 * locally and turns the wheel to a slot holding a matching item. When the wheel stops, endDraw
 * unlocks the buttons and shows the reward bubble.
 */
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;
using PureMVC.Interfaces;

public class TurnTableScript : MonoBehaviour
{

    public RoundTable rt;

    public UIButton startBtn;

    public GameObject closeBtn;

    public GameObject bag;

    /// <summary>
    /// 4 means diamonds and 14 means tickets, as showCurrency reads it; server data overwrites the
    /// value.
    /// </summary>
    public int priceType = 4;

    public UISprite[] priceSprite;
    public UILabel priceCount;

    public UILabel myCurrency;
    int price;

    /// <summary>
    /// Eight slot anchors; combinTurnTable places one reward or one blank under each.
    /// </summary>
    public GameObject[] tableRewardsTran = new GameObject[8];

    /// <summary>
    /// Placed rewards, searched after a spin for the slot that matches the won item.
    /// </summary>
    List<TableRewards> tableRewardsList = new List<TableRewards>();

    /// <summary>
    /// The last won item, set in callBackReward and shown by endDraw.
    /// </summary>
    UserItems userItem;

    public BubbleReward bubbleReward;

    public GameObject tableItem;

    private User user;

    public GameObject[] noRewards;//国际版平滑版转盘节点要求位置不同，代码实例化转盘将会根据语言加载不同的预制件

    public GameObject[] noRewardsChina;//国内
    void Awake()
    {
        rt.deleStop = new RoundTable.DeleStop(endDraw);
        user = ((MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy")).user;
        if (GameData.turnTableJsonNode != null)
        {
            combinTurnTable(GameData.turnTableJsonNode);
        }
        else
        {
            // The reply goes to callBackTableInfo, which caches it and builds the wheel.
            HttpResponse.sendByJava("userDatas/setTurnTable.html", callBackTableInfo, "userId=" + user.user_id);
        }

    }

    void callBackTableInfo(string json)
    {
        // A failed request is not cached, so retrying or reopening the panel asks again.
        if (json.Equals("error"))
        {
            MainFacade.instance.SendNotification("connection_break");
            return;
        }
        JSONNode data = JSON.Parse(json);
        GameData.turnTableJsonNode = data;

        combinTurnTable(data);

    }

    /// <summary>
    /// Any priceType other than 4 or 14 leaves the sprites and balance untouched but still updates
    /// the price.
    /// </summary>
    void showCurrency()
    {//4 diamond 14 paper
        if (priceType == 4)
        {
            for (int i = 0; i < priceSprite.Length; i++)
                priceSprite[i].spriteName = "diamonds";
            // startDraw parses this label text as the balance it checks.
            myCurrency.text = user.diamonds.ToString();
        }
        else if (priceType == 14)
        {
            for (int i = 0; i < priceSprite.Length; i++)
                priceSprite[i].spriteName = "tickets";
            myCurrency.text = user.tickets.ToString();
        }
        priceCount.text = price + "";
    }

    void combinTurnTable(JSONNode jsonNodes)
    {
        JSONNode itemsArray = jsonNodes["items"].AsArray;
        price = jsonNodes["price"].AsInt;
        priceType = jsonNodes["priceType"].AsInt;
        showCurrency();
        List<UserItems> itemslist = new List<UserItems>();
        for (int i = 0; i < itemsArray.Count; i++)
        {
            itemslist.Add(EncapsulateUserItems.retrieveUserItems(itemsArray[i]));
        }

        //创建转盘item
        List<int> randomList = new List<int>();
        // Pool of slots 0 to 7. Each item draws one and removes it, so no two items share a slot.
        for (int i = 0; i < 8; i++)
        {
            randomList.Add(i);
        }
        for (int i = 0; i < itemslist.Count; i++)
        {
            int rand = 0;
            // The first build stores each draw in GameData.turnTableIndexs, and later builds
            // replay them so the layout is the same on every opening. A stored value is an index
            // into the shrinking pool, not a slot: draws of 3 and then 3 give slots 3 and then 4.
            if (GameData.turnTableIndexs.Count < itemsArray.Count)
            {

                rand = UnityEngine.Random.Range(0, randomList.Count);
                GameData.turnTableIndexs.Add(rand);
            }
            else
            {
                rand = GameData.turnTableIndexs[i];
            }


            int index = randomList[rand];

            GameObject grid = tableRewardsTran[index];
            randomList.RemoveAt(rand);
            GameObject rewardObj = NGUITools.AddChild(grid, tableItem);
            // Copies the template's local offset inside the slot.
            rewardObj.transform.localPosition = tableItem.transform.localPosition;
            TableRewards tableRewards = rewardObj.GetComponent<TableRewards>();
            tableRewards.userItem = itemslist[i];
            tableRewards.set();
            tableRewardsList.Add(tableRewards);
        }

        //加载没抽中的背景
        int blankIndex = 0;
        // Each empty slot gets a blank chosen by language. blankIndex counts the empty slots, so
        // each blank array needs 8 minus the item count entries.
        for (int j = 0; j < tableRewardsTran.Length; j++)
        {
            if (tableRewardsTran[j].transform.childCount == 0)
            {
                if (I18N.language.Equals("zh_CN"))
                {
                    NGUITools.AddChild(tableRewardsTran[j], noRewardsChina[blankIndex]).SetActive(true);
                    blankIndex++;
                }
                else
                {
                    NGUITools.AddChild(tableRewardsTran[j], noRewards[blankIndex]).SetActive(true);
                    blankIndex++;
                }
            }
        }



    }

    /// <summary>
    /// Called by RoundTable when the wheel stops. It unlocks the buttons, shows bag for 1 second
    /// through delayHide and opens the reward bubble.
    /// </summary>
    void endDraw()
    {
        startBtn.isEnabled = true;
        closeBtn.SetActive(true);
        bag.SetActive(true);
        this.Invoke("delayHide", 1);
        bubbleReward.show(userItem, this);

    }

    void delayHide()
    {

        bag.SetActive(false);
    }

    public void startDraw()
    {
        // Compares against the displayed balance, which showCurrency keeps in step with user.
        if (int.Parse(myCurrency.text) < price)
        {
            if (priceType == 4)
            {
                MainFacade.instance.SendNotification(NoticeType.OUT_PANEL, I18N.text(1003));
            }
            else if (priceType == 14)
            {
                MainFacade.instance.SendNotification(NoticeType.OUT_PANEL, I18N.text(1236));
            }
        }
        else
        {
            bubbleReward.reset();
            startBtn.isEnabled = false;
            closeBtn.SetActive(false);
            // The buttons are locked before the request; callBackReward unlocks them if the reply
            // is "error".
            HttpResponse.sendByJava("userDatas/getRewardBox.html", callBackReward, "userId=" + user.user_id, "style=tb", "price=" + price, "priceType=" + priceType);
        }


    }

    void callBackReward(string json)
    {
        if (json.Equals("error"))
        {
            startBtn.isEnabled = true;
            closeBtn.SetActive(true);
        }
        else
        {
            JSONNode jsonNode = JSON.Parse(json);

            // Server code 1001 shows the same diamond-shortage text as startDraw, and 1008 the
            // same ticket-shortage text.
            if (jsonNode["error"] != null && jsonNode["error"].Value.Equals("1001"))
            {
                MainFacade.instance.SendNotification(NoticeType.OUT_PANEL, I18N.text(1003));

            }
            else if (jsonNode["error"] != null && jsonNode["error"].Value.Equals("1008"))
            {
                MainFacade.instance.SendNotification(NoticeType.OUT_PANEL, I18N.text(1236));

            }
            else
            {
                // Buttons stay locked while the wheel turns and endDraw unlocks them; a refused
                // spin never locks them.
                startBtn.isEnabled = false;
                closeBtn.SetActive(false);
                userItem = EncapsulateUserItems.retrieveUserItems(jsonNode["items"]);
                if (priceType == 4)
                {
                    // The deduction uses the old price and type, before the reply's values for the
                    // next spin replace them.
                    user.diamonds = user.diamonds - price;
                }
                else if (priceType == 14)
                {
                    user.tickets = user.tickets - price;
                }
                price = jsonNode["price"].AsInt;
                priceType = jsonNode["priceType"].AsInt;
                showCurrency();
                EditorDebug.Log("number:" + userItem.num);
                //改变转盘方向
                List<Transform> tableRewardsTranList = new List<Transform>();
                foreach (var reward in tableRewardsList)
                {
                    // A match needs both the same style and the same count. When several slots
                    // match, one is chosen at random.
                    if (reward.userItem.item_style.Equals(userItem.item_style) && reward.userItem.num == userItem.num)
                    {
                        tableRewardsTranList.Add(reward.transform);
                    }
                }
                int randomRewards = UnityEngine.Random.Range(0, tableRewardsTranList.Count);
                float toZ = tableRewardsTranList[randomRewards].parent.localRotation.eulerAngles.z;
                // Random.Range with ints excludes the upper bound, so the jitter is -20 to 19
                // degrees off the slot angle.
                toZ = toZ + UnityEngine.Random.Range(-20, 20);
                // Ten full turns plus the negated slot angle are set on rt before it is enabled.
                rt.deltaMove = 360 * 10;
                rt.toMove = -toZ;
                rt.enabled = true;
                bubbleReward.run();
            }

        }

    }

    public void close()
    {
        MainFacade.instance.SendNotification(NoticeType.TURN_TABLE, false);

    }
}
