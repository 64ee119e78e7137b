/*
 * Rebuilds the reward grid for one daily reward. init restarts the entry tween and destroys the
 * old grid children. It then splits the comma-separated style, count and type strings, adds one
 * RewardItem per entry, and lays out the grid using the entry count.
 */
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
        TweenPosition tween = base.GetComponent<TweenPosition>();
        tween.ResetToBeginning();
        tween.enabled = true;
        for (int i = this.rewardGrid.transform.childCount - 1; i >= 0; i--)
        {
            UnityEngine.Object.Destroy(this.rewardGrid.transform.GetChild(i).gameObject);
        }
        string[] styles = dailyReward.rewardStyle.Split(new char[]
        {
            ','
        });
        string[] counts = dailyReward.rewardNum.Split(new char[]
        {
            ','
        });
        string[] typeIds = dailyReward.typeId.Split(new char[]
        {
            ','
        });

        if (rewardDate != null)
        {
            // The characters from index 6 onward are parsed as a number, which drops leading
            // zeros, e.g. a tail of "07" shows as "7".
            this.rewardDate.text = int.Parse(dailyReward.reward_date.Substring(6)).ToString();
        }
        // All three lists are read at the same index, so counts and typeIds need at least as many
        // entries as styles.
        if (styles.Length != 1)
        {
            for (int j = 0; j < styles.Length; j++)
            {
                GameObject rewardObj = NGUITools.AddChild(this.rewardGrid, this.rewardItemObj);
                RewardItem rewardItem = rewardObj.GetComponent<RewardItem>();
                rewardItem.Style = styles[j];
                rewardItem.num.text = counts[j];
                rewardItem.typeId = int.Parse(typeIds[j]);
                // The fields are set before SetActive(true) because RewardItem reads them in
                // Awake, which runs on this activation when the copy starts inactive.
                rewardObj.SetActive(true);
            }
        }
        else
        {
            // With one style, the unsplit strings are used directly; they equal the single element
            // a split would give.
            RewardItem rewardItem = NGUITools.AddChild(this.rewardGrid, this.rewardItemObj).GetComponent<RewardItem>();
            rewardItem.num.text = dailyReward.rewardNum;
            rewardItem.Style = dailyReward.rewardStyle;
            rewardItem.typeId = int.Parse(dailyReward.typeId);
            rewardItem.gameObject.SetActive(true);
        }
        GridPositionCtrl grid = this.rewardGrid.GetComponent<GridPositionCtrl>();
        Debug.Log("styles.Length - " + styles.Length);
        grid.itemsCount = styles.Length;
        grid.execute();
    }
}
