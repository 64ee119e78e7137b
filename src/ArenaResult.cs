/*
 * Builds and refreshes the end-of-arena scoreboard and handles its continue, remove-ads and
 * rewarded-video buttons. Start clears the scroll view, creates one hidden row per report entry
 * named by index, finds the player's rank and reports the result. It shows the panel at once on
 * victory, or after one second otherwise. Update then re-sorts fresh report data every frame,
 * fills those rows by name, toggles the reward button with ad availability and polls the ad result
 * after RewardAction. A successful reward runs DoubleIcon, which credits coins and animates the
 * coin label.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ArenaResult : MonoBehaviour
{
    [Header("内容面板")] public GameObject pannelObj;
    [Header("滚动视图")] public GameObject scrollContent;
    [Header("杀手名字")] public GameObject killerObj;
    [Header("继续")] public GameObject continueBtn;
    [Header("激励视频")] public GameObject rewardAdBtn;
    [Header("金币")] public GameObject iconObj;

    /// <summary>
    /// Set by RewardAction and cleared by Update once the ad reports a result of 1 or 2.
    /// </summary>
    private bool waitingReward = false;
    /// <summary>
    /// Coin amount that DoubleIcon credits again and shows doubled on the label.
    /// </summary>
    private int iconNum = 0;

    // Start is called before the first frame update
    void Start()
    {
        // Stays 1 if no report entry is marked as the player.
        int rank = 1;
        // Clears any rows already under the content before new ones are created.
        for (int i = scrollContent.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(scrollContent.transform.GetChild(i).gameObject);
        }

        List<CarInfoItem> list = GameManager.Instance.GetReportInfo();
        list.Sort(CompareByKilled);
        GameObject itemPrefab = Resources.Load<GameObject>("Prefab/UI/Item/ReportItem");
        for (int i = 0; i < list.Count; i++)
        {
            GameObject child = Instantiate(itemPrefab, scrollContent.transform);
            child.SetActive(false);
            // Update finds rows by this "Item" plus index name, so the names must match the sorted
            // positions.
            child.name = "Item" + i;
            if (list[i].isPlayer)
            {
                // Rank is the player's 1-based position after the kill sort; e.g. third in the
                // list gives 3.
                rank = i + 1;
            }
        }

        pannelObj.SetActive(false);
        if (GameManager.Instance.Victory())
        {
            pannelObj.SetActive(true);
        }
        else
        {
            StartCoroutine(DelayVisiblePannel());
        }

        // Reports mode 2 and the rank to the stats server once, when the scoreboard opens.
        StatServer.Instance.EndGame(2, rank);
    }

    IEnumerator DelayVisiblePannel()
    {
        yield return new WaitForSeconds(1.0f);
        pannelObj.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        // Re-sorts fresh report data every frame, so rows follow kill changes while the screen is
        // open.
        List<CarInfoItem> list = new List<CarInfoItem>(GameManager.Instance.GetReportInfo());
        list.Sort(CompareByKilled);
        RectTransform content = scrollContent.GetComponent<RectTransform>();
        GridLayoutGroup glg = scrollContent.GetComponent<GridLayoutGroup>();
        // Content height grows with the entry count; e.g. 8 entries with 100-high cells give 800.
        content.sizeDelta = new Vector2(0, list.Count * glg.cellSize.y);
        glg.constraintCount = list.Count;
        int childCount = scrollContent.transform.childCount;
        // Only rows created in Start exist, so entries beyond that count are not shown, while rows
        // beyond the current list are hidden.
        for (int i = 0; i < childCount; i++)
        {
            Transform child = scrollContent.transform.Find("Item" + i);
            if (i < list.Count)
            {
                child.gameObject.SetActive(true);
                CarInfoItem curItem = list[i];
                child.Find("Country").GetComponent<Image>().sprite =
                    Resources.Load<Sprite>("UI/Guoqi/" + curItem.Country);
                Text nameText = child.Find("Name").GetComponent<Text>();
                Text rankText = child.Find("Rank").GetComponent<Text>();
                Text killedText = child.Find("Killed").GetComponent<Text>();
                Transform bgObj = child.Find("Bg");
                nameText.text = curItem.Name;
                rankText.text = (i + 1).ToString();
                killedText.text = curItem.killed.ToString();
                // Both branches set every color and the Bg state because a row can show a
                // different entry from one frame to the next.
                if (curItem.isPlayer)
                {
                    nameText.color = new Color(1, 230f / 255f, 4f / 255f);
                    rankText.color = nameText.color;
                    killedText.color = nameText.color;
                    bgObj.gameObject.SetActive(true);
                }
                else
                {
                    nameText.color = Color.white;
                    rankText.color = nameText.color;
                    killedText.color = nameText.color;
                    bgObj.gameObject.SetActive(false);
                }
            }
            else
            {
                child.gameObject.SetActive(false);
            }
        }

        // Reward button sprite and clickability follow ad availability every frame.
        if (AdsManager.Instance.IsRewardVideoLoaded())
        {
            rewardAdBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Common/reward1_btn_nor");
            rewardAdBtn.GetComponent<Button>().enabled = true;
        }
        else
        {
            rewardAdBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Common/reward1_btn_dis");
            rewardAdBtn.GetComponent<Button>().enabled = false;           
        }

        if (waitingReward)
        {
            // Result 1 credits the doubled reward after a 0.5 s delay; 2 stops waiting with no
            // reward; any other value keeps polling next frame.
            if (AdsManager.Instance.GetRewardResult() == 1)
            {
                waitingReward = false;
                DoubleIcon(0.5f);
            }
            else if( AdsManager.Instance.GetRewardResult() == 2)
            {
                waitingReward = false;
            }
        }
    }


    /// <summary>
    /// Orders by kills descending, then by earlier lastUpdateKillTime; e.g. 5 kills sort before 3,
    /// and at 3 kills each a time of 10 sorts before 12.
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

    private void DoubleIcon(float delay = 0.0f)
    {
        // With iconNum 10, coins rise by 10 and both coinChangeValue and the label become 20.
        SaveManager.Instance.coinChangeValue = 2 * iconNum;
        SaveManager.Instance.SaveCoinCount(SaveManager.Instance.coinCount + iconNum);
        // Hides the button so it cannot be pressed again.
        rewardAdBtn.SetActive(false);
        Sequence seq = DOTween.Sequence();
        // Label shrinks to zero over 0.15 s after the delay, swaps to the doubled value while
        // hidden, pops to 1.3 and settles at 1, 0.45 s of tween in all.
        seq.Append(iconObj.transform.DOScale(0f, 0.15f).SetDelay(delay).OnComplete(
            () =>
            {
                iconObj.GetComponent<Text>().text = (iconNum * 2).ToString();
            }));
        seq.Append(iconObj.transform.DOScale(1.3f, 0.2f));
        seq.Append(iconObj.transform.DOScale(1f, 0.1f));
        // Moves the continue button to a fixed anchored position once the reward is taken.
        continueBtn.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 69, 0);
        GameManager.Instance.dontShowInterstitial = true;
        UIManager.Instance.hasContinue = true;
    }

    /// <summary>
    /// 出局界面上继续游戏按钮回调
    /// </summary>
    public void ContinueAction()
    {
        UIManager.Instance.hasContinue = true;
    }

    public void RemoveAdsAction()
    {
        GameManager.Instance.RemoveAds();
    }

    public void RewardAction()
    {
        // The flag is set after the request, so Update begins polling the result on the next
        // frame.
        AdsManager.Instance.ShowRewardVideo();
        waitingReward = true;
    }
}
