/*
 * Shows the fish needed to unlock a level. LevelGamePanelScript names the locks by fish style and
 * the selectLocks by allTujian index, then calls setInfo. setInfo marks each lock whose style the
 * player owns and swaps in that fish's sprite; two seconds later it plays the open sound and
 * effects on those slots. openFish reports which fish was tapped and whether the player owns it.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnLockInfo : MonoBehaviour
{
    public UILabel num;
    public UILabel unLockNum;
    public GameObject btnTween;
    public UIButton payUnlockBtn;
    public UIButton normalUnlockBtn;
    public GameObject[] locksBtn;
    public GameObject[] locks;
    public GameObject[] selectLocks;
    public GameObject[] unLockFish ;
    public GameObject[] effect;
    public MainData mainData;
    /// <summary>
    /// Owned slots counted by the latest addFish call; reaching 3 hides the pay button.
    /// </summary>
    private int ownedCount = 0;
    public TweenPosition tp;
    /// <summary>
    /// addFish appends the indexes of owned slots, and effectStart reads them.
    /// </summary>
    private List<int> unlockIndex = new List<int>();
    private AudioClip openLevel;
    /// <summary>
    /// 解锁特效
    /// </summary>
    /// <param name="index"></param>
    delegate void unlockEffect(int index);
    event unlockEffect unlockEvent;

    private void Awake()
    {
        openLevel =Resources.Load("sounds/openlevel",typeof(AudioClip)) as AudioClip;
    }

    public void setInfo()
    {
        Invoke("Appear", 0.5f);
        addFish();
    }

    void addFish()
    {
        gameObject.SetActive(true);
        ownedCount = 0;
        for (int i = 0; i < locks.Length; i++)
        {
            // The lock names are styles, so ownership is a key lookup in userItemsDic.
            if (mainData.userItemsDic.ContainsKey(locks[i].name))
            {
                locksBtn[i].SetActive(false);
                locks[i].GetComponent<Animator>().enabled = true;
                unlockIndex.Add(i);
                UISprite sprite = unLockFish[i].GetComponent<UISprite>();
                sprite.spriteName = mainData.userItemsDic[locks[i].name].item_style;
                sprite.gameObject.AddComponent<TujianAtlasCtrl>();
                sprite.MakePixelPerfect();
                unLockFish[i].transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
                unLockFish[i].SetActive(true);
                ownedCount++;
            }
        }
        // The pay button is hidden only when all three needed fish are owned; a two-slot level can
        // never reach 3.
        if (ownedCount == 3)
        {
            payUnlockBtn.gameObject.SetActive(false);
        }
        tp.ResetToBeginning();
        tp.Play();
        Invoke("effectStart", 2);
    }

    void effectStart()
    {
        NGUITools.PlaySound(openLevel, GameMain.soundVol);
        for (int i = 0; i < unlockIndex.Count; i++)
        {
            effect[unlockIndex[i]].SetActive(true);
            locks[unlockIndex[i]].SetActive(false);
        }
    }

    void openFish(GameObject go)
    {
        // The tapped object's name is the allTujian index set on selectLocks; param carries true,
        // that index and whether its style is owned.
        int index = int.Parse(go.name);
        object[] param = new object[3] { true, index, false };
        if (mainData.userItemsDic.ContainsKey(LevelArrayJson.allTujian[index].style))
        {
            param[2] = true;
        }
        MainFacade.instance.SendNotification("tujian_info", param);
    }

    void Appear()
    {
        btnTween.SetActive(true);
    }
}
