using System;
using UnityEngine;

public class RewardViewScript : MonoBehaviour
{
    public UILabel rewardDate;

    public GameObject rewardItemObj;

    public GameObject rewardGrid;

    public GameObject info;

    public void init(DailyReward dailyReward)
    {
        TweenPosition component = base.GetComponent<TweenPosition>();
        component.ResetToBeginning();
        component.enabled = true;
        // Old rewards are removed from the last child down so indices stay valid while destroying.
        for (int i = this.rewardGrid.transform.childCount - 1; i >= 0; i--)
        {
            UnityEngine.Object.Destroy(this.rewardGrid.transform.GetChild(i).gameObject);
        }
        string[] array = dailyReward.rewardStyle.Split(new char[]
        {
            ','
        });
        string[] array2 = dailyReward.rewardNum.Split(new char[]
        {
            ','
        });
        string[] array3 = dailyReward.typeId.Split(new char[]
        {
            ','
        });

        if (rewardDate != null)
        {
            // The day shown is the number after the first six characters of the date, so leading
            // zeros drop: "…07" shows "7".
            int num = int.Parse(dailyReward.reward_date.Substring(6));
            this.rewardDate.text = num.ToString();
        }
        // Several rewards are comma-separated in parallel lists; style, count and type at one
        // index belong together, and the count and type lists need at least as many entries as
        // styles.
        if (array.Length != 1)
        {
            for (int j = 0; j < array.Length; j++)
            {
                GameObject gameObject = NGUITools.AddChild(this.rewardGrid, this.rewardItemObj);
                RewardItem component2 = gameObject.GetComponent<RewardItem>();
                component2.Style = array[j];
                component2.num.text = array2[j];
                component2.typeId = int.Parse(array3[j]);
                // Fields are set before activation so RewardItem.Awake sees them.
                gameObject.SetActive(true);
            }
        }
        else
        {
            // One reward takes the raw fields unsplit.
            RewardItem component3 = NGUITools.AddChild(this.rewardGrid, this.rewardItemObj).GetComponent<RewardItem>();
            component3.num.text = dailyReward.rewardNum;
            component3.Style = dailyReward.rewardStyle;
            component3.typeId = int.Parse(dailyReward.typeId);
            component3.gameObject.SetActive(true);
        }
        GridPositionCtrl component4 = this.rewardGrid.GetComponent<GridPositionCtrl>();
        Debug.Log("styles.Length - " + array.Length);
        // The grid lays out one slot per style.
        component4.itemsCount = array.Length;
        component4.execute();
    }
}
