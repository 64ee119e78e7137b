/*
 * Drives a paged collection book with two modes, fish and trash. On Start it counts the owned
 * fish, sizes both page tables and builds fish page 1. Each page turn destroys the previous grid
 * and clones a fresh one from the tujianManage templates, which appears after a short Invoke
 * delay. The active mode is read from whichever mode button is disabled, and both modes share
 * pageCount, currentPage and the paging methods. Tapping a fish tweens it forward and, when the
 * tween ends, requests the info view by notification; a TUJIAN_SWIPE notification plays the tween
 * back and can re-enable swiping.
 */
using LitJson;
using Org.Weldenia.Util;
using PureMVC.Interfaces;
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TujianPanelScript : MonoBehaviour, IPanel
{
    /// <summary>
    /// Notice names this panel handles; Awake fills the list and noticeList returns it.
    /// </summary>
    IList<String> list = new List<String>();

    public UILabel allNum;
    /// <summary>
    /// Maps each 1-based fish page to the number of fish on it; filled once in getUserItems.
    /// </summary>
    IDictionary<int, int> fishPages = new Dictionary<int, int>();

    public SwipeRecognizer swipe;

    public TujianManage tujianManage;

    //渔获模式
    public UIButton fishBtn;

    //垃圾模式
    public UIButton rubbishBtn;

    /// <summary>
    /// Last page of the active mode; showFish and showRubbish reset it, and downTujian stops at it.
    /// </summary>
    int pageCount;

    int fishPageCount;

    int rubbishPageCount;

    IDictionary<int, int> rubbishPages = new Dictionary<int, int>();

    /// <summary>
    /// Must equal the 5 rows by 5 items that setFishPage builds, because that method uses this
    /// value to offset ids per page; any other value would skip or repeat ids.
    /// </summary>
    private int oneFishPageCount = 25;

    private int oneRubbishPageCount = 20;
    //当前第几页
    private int currentPage = 1;

    /// <summary>
    /// Seconds between building a grid and showing it.
    /// </summary>
    private float invokeShowTime = 0.2f;

    public UILabel currentPageLabel;

    public GameObject passEffect;

    public GameObject passEffectBack;

    public UILabel unLockFish;

    private User user;

    private MainData mainData;

    /// <summary>
    /// Owned items keyed by style, fish and trash alike; getUserItems points it at
    /// mainData.userItemsDic.
    /// </summary>
    private Dictionary<String, UserItems> dicMyFishes = new Dictionary<string, UserItems>();

    void Awake()
    {
        list.Add(NoticeType.TUJIAN_SWIPE);
        list.Add(NoticeType.REFRESH_TUJIAN);
        new MediatorCreate(this);

        // mainData supplies both the user and the owned-item dictionary.
        mainData = (MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy");
        user = mainData.user;
    }

    void Start()
    {
        getUserItems();
    }


    void getUserItems()
    {
        dicMyFishes = mainData.userItemsDic;
        // Only type 1 entries count as unlocked fish, so trash held in the same dictionary is
        // excluded.
        int ownedFishCount = 0;
        foreach (var key in dicMyFishes.Keys)
        {
            if (dicMyFishes[key].item_type == 1)
                ownedFishCount++;
        }
        unLockFish.text = ownedFishCount.ToString();
        this.allNum.text = LevelArrayJson.allTujian.Count.ToString();
        currentPageLabel.text = currentPage.ToString();
        // Ceiling division: 60 entries give 60 % 25 = 10 > 0, so 60 / 25 + 1 = 3 pages; 50 entries
        // give exactly 2.
        fishPageCount = LevelArrayJson.allTujian.Count % oneFishPageCount > 0 ? LevelArrayJson.allTujian.Count / oneFishPageCount + 1 : LevelArrayJson.allTujian.Count / oneFishPageCount;
        // Fish is the starting mode, so paging starts bounded by the fish page count.
        pageCount = fishPageCount;

        for (int page = 1; page <= fishPageCount; page++)
        {
            if (page == fishPageCount)
            {
                // The last page holds the remainder, or a full 25 when the count divides evenly;
                // 60 entries give 25, 25 and 10.
                int length = LevelArrayJson.allTujian.Count % oneFishPageCount != 0 ? LevelArrayJson.allTujian.Count % oneFishPageCount : oneFishPageCount;
                fishPages.Add(page, length);
            }
            else
            {
                fishPages.Add(page, oneFishPageCount);
            }
        }
        // Trash pages likewise, 20 to a page over every trash label (44 give 20, 20, 4).
        rubbishPageCount = (ViewConstants.rubbishLabels.Length + oneRubbishPageCount - 1) / oneRubbishPageCount;
        for (int page = 1; page <= rubbishPageCount; page++)
        {
            rubbishPages.Add(page, Math.Min(oneRubbishPageCount, ViewConstants.rubbishLabels.Length - (page - 1) * oneRubbishPageCount));
        }
        // Page 1 is built before TUJIAN_LOADED is announced.
        setFishPage();
        MainFacade.instance.SendNotification(NoticeType.TUJIAN_LOADED);
    }

    /// <summary>
    /// Grid clone now on screen; the next setFishPage destroys it.
    /// </summary>
    GameObject currentFishGrid;

    public void passEffectEnd()
    {

        passEffect.gameObject.SetActive(false);
        passEffectBack.gameObject.SetActive(false);
    }

    /// <summary>
    /// Rebuilds the current fish page. Each row gets a badge that depends on how many of its fish
    /// are owned and levelled.
    /// </summary>
    void setFishPage()
    {
        if (currentFishGrid != null)
        {
            UnityEngine.Object.Destroy(currentFishGrid);
        }
        // The grid is cloned as a sibling of the template and placed at the template's position,
        // so the template remains the unchanged source for each rebuild.
        GameObject grid = NGUITools.AddChild(tujianManage.tujianGrid.transform.parent.gameObject, tujianManage.tujianGrid);
        grid.transform.localPosition = tujianManage.tujianGrid.transform.localPosition;

        currentFishGrid = grid;
        for (int row = 0; row < 5; row++)
        {
            GameObject perfectGrid = NGUITools.AddChild(grid, tujianManage.tujianPerfectGrid);
            perfectGrid.name = perfectGrid.name + (row + 1).ToString();
            int ownedCount = 0;
            int levelledCount = 0;

            for (int i = 1; i <= 5; i++)
            {
                // The clone is made before the id check, so when the ids run out it stays without
                // SetActive(true).
                GameObject itemObj = NGUITools.AddChild(perfectGrid, tujianManage.tujianItem);
                // Gives the 1-based sort position: page 2, row 1 (second row), i = 3 gives 3 + 5 +
                // 25 = 33.
                int fishId = i + row * 5 + (currentPage - 1) * oneFishPageCount;
                if (!LevelArrayJson.sortTujianFishId.ContainsKey(fishId))
                {
                    // The break ends only this row. Later rows still run and break on their first
                    // item, but each of them still gets a badge.
                    break;
                }
                // sortTujianFishId maps a sort position to an allTujian key. NoFish shows that
                // key, and openTujianEnd parses it back.
                int id = LevelArrayJson.sortTujianFishId[fishId];
                string fishStyle = LevelArrayJson.allTujian[id].style;
                // Pads to four digits, so 33 becomes "0033" and name order follows id order.
                itemObj.name = addZero(fishId.ToString().Length) + fishId;

                ItemFish itemFish = itemObj.GetComponent<ItemFish>();
                if (dicMyFishes.ContainsKey(fishStyle))
                {
                    itemFish.userItems = dicMyFishes[fishStyle];
                    ownedCount++;
                    // An owned fish counts toward a perfect row only with a level above 0.
                    if (itemFish.userItems.item_level > 0)
                    {
                        levelledCount++;
                    }
                }
                itemFish.NoFish.text = id.ToString();
                itemObj.SetActive(true);
            }
            // The badges come from tujianManage.perfectBgs and are not part of the clone, so the
            // same five objects are updated on every page.
            UISprite icon = tujianManage.perfectBgs[row].GetComponent<UISprite>();
            // Five owned and five levelled gives "perfect" and shows its first child; five owned
            // gives "allget"; anything else gives "noperfect". A short last row can never reach
            // five owned, so it always shows "noperfect".
            if (ownedCount == 5)
            {
                if (levelledCount == 5)
                {
                    icon.spriteName = "u_tujian_perfect";
                    icon.transform.GetChild(0).gameObject.SetActive(true);
                    icon.gameObject.SetActive(true);
                }
                else
                {
                    icon.spriteName = "u_tujian_allget";
                    icon.gameObject.SetActive(true);
                }
            }
            else
            {
                icon.spriteName = "u_tujian_noperfect";
                icon.gameObject.SetActive(true);
            }
            icon.MakePixelPerfect();
            perfectGrid.SetActive(true);
            // repositionNow asks UIGrid to lay out its children again.
            perfectGrid.GetComponent<UIGrid>().repositionNow = true;
        }
        grid.GetComponent<UIGrid>().repositionNow = true;
        this.Invoke("invokeShowFishPage", invokeShowTime);
    }

    /// <summary>
    /// Page 1 shows only passEffect and the last fish page only passEffectBack; other pages show
    /// both. Because page 1 is checked first, a single-page book shows passEffect.
    /// </summary>
    void pageBtnState()
    {

        if (currentPage == 1)
        {
            passEffect.SetActive(true);
            passEffectBack.SetActive(false);
            return;
        }
        if (currentPage == fishPageCount)
        {
            passEffect.SetActive(false);
            passEffectBack.SetActive(true);
            return;
        }
        passEffect.SetActive(true);
        passEffectBack.SetActive(true);
    }

    void invokeShowFishPage()
    {
        pageBtnState();
        currentFishGrid.SetActive(true);
        currentPageLabel.text = currentPage.ToString();
    }

    GameObject currentRubbishGrid;

    /// <summary>
    /// Builds the current trash page. Items are named laji_N; getUserItems sizes rubbishPages.
    /// </summary>
    void setRubbishPage()
    {
        if (currentRubbishGrid != null)
        {
            UnityEngine.Object.Destroy(currentRubbishGrid);
        }
        GameObject grid = NGUITools.AddChild(tujianManage.rubbishGrid.transform.parent.gameObject, tujianManage.rubbishGrid);
        grid.transform.localPosition = tujianManage.rubbishGrid.transform.localPosition;

        currentRubbishGrid = grid;

        // rubbishPages[currentPage] gives the item count, so currentPage must be a key; the paging
        // methods keep it within 1 to pageCount.
        for (int i = 1; i <= rubbishPages[currentPage]; i++)
        {
            GameObject itemObj = NGUITools.AddChild(grid, tujianManage.rubbishItem);

            // Page 2, i = 5 gives 5 + 20 = 25, so the item looks up "laji_25".
            int rubbishId = i + (currentPage - 1) * oneRubbishPageCount;
            string rubbishStyle = "laji_" + rubbishId;
            itemObj.name = addZero(rubbishId.ToString().Length) + rubbishId;

            ItemRubbish itemRubbish = itemObj.GetComponent<ItemRubbish>();
            // Owned trash is looked up by style in the same dictionary as the fish.
            if (dicMyFishes.ContainsKey(rubbishStyle))
            {
                itemRubbish.userItems = dicMyFishes[rubbishStyle];
            }
            // openRubbish sends this id when the item is tapped.
            itemRubbish.rubbishId = rubbishId;
            itemObj.SetActive(true);
        }
        grid.GetComponent<UIGrid>().repositionNow = true;
        this.Invoke("invokeShowRubbishPage", invokeShowTime);
    }
    void invokeShowRubbishPage()
    {
        currentRubbishGrid.SetActive(true);
        currentPageLabel.text = currentPage.ToString();
    }

    /// <summary>
    /// Returns the zeros that pad a number to four digits: length 1 gives "000" and length 4 gives
    /// "". Five or more digits make Substring throw.
    /// </summary>
    string addZero(int length)
    {
        string zero = "0000";
        return zero.Substring(0, zero.Length - length);
    }

    private void close()
    {
        MainFacade.instance.SendNotification(NoticeType.TUJIAN_PANEL, false);
    }
    GameObject selectItem;

    /// <summary>
    /// Set by a tap and cleared by TUJIAN_SWIPE; while it is set, further taps are ignored.
    /// </summary>
    bool isOpenInfo;

    private void openTujian(GameObject go)
    {
        if (swipe != null)
        {
            swipe.enabled = false;
        }
        if (!isOpenInfo)
        {
            isOpenInfo = true;
            selectItem = go;
            ItemFish itemFish = go.GetComponent<ItemFish>();
            // The first open of a new fish clears its per-style PlayerPrefs flag, lowers the
            // "tujian" counter, notifies TUJIAN_CLICK and swaps the new mark for the fish image.
            if (itemFish.isNew.activeSelf)
            {
                PlayerPrefs.SetInt("fishtujian" + itemFish.userItems.item_style, 0);
                PlayerPrefs.SetInt("tujian", PlayerPrefs.GetInt("tujian") - 1);
                MainFacade.instance.SendNotification(NoticeType.TUJIAN_CLICK);
                itemFish.isNew.SetActive(false);
                itemFish.fish.gameObject.SetActive(true);
            }
            // Raises the item by 4 so it draws above its neighbours; openTujianEnd lowers it again
            // after the reverse tween.
            itemFish.fish.depth += 4;
            itemFish.fishCol.depth += 4;
            TweenPosition tp = go.GetComponent<TweenPosition>();
            // The first tap creates the tween and hooks openTujianEnd to it; later taps replay the
            // same tween, so the callback is added only once.
            if (tp == null)
            {
                // Subtracts the row and grid offsets so the item lands at (0, 10, 0) in the grid
                // parent's space. A row at (0, -100) in a grid at (0, 50) gives a target of (0,
                // 60).
                Vector3 target = new Vector3(0, 10, 0) - go.transform.parent.localPosition - go.transform.parent.parent.localPosition;
                TweenPosition.Begin(go, 0.2f, target);
                tp = go.GetComponent<TweenPosition>();
                EventDelegate ed = new EventDelegate();
                ed.methodName = "openTujianEnd";
                ed.target = this;
                tp.onFinished.Add(ed);
            }
            else
            {
                tp.Play();
            }
            go.GetComponent<TweenScale>().Play();
        }

    }

    /// <summary>
    /// Runs when the tween finishes in either direction; isOpenInfo tells a forward play from a
    /// reverse one.
    /// </summary>
    public void openTujianEnd()
    {
        ItemFish itemFish = selectItem.GetComponent<ItemFish>();
        if (isOpenInfo)
        {
            int fishId = int.Parse(itemFish.NoFish.text);
            // The body is: show flag, allTujian key, whether that style is owned, and its level (0
            // when not owned).
            MainFacade.instance.SendNotification(NoticeType.TUJIAN_INFO, new object[] { true, fishId, dicMyFishes.ContainsKey(LevelArrayJson.allTujian[fishId].style), (itemFish.userItems != null ? itemFish.userItems.item_level : 0) });
        }
        else
        {
            itemFish.fish.depth -= 4;
            itemFish.fishCol.depth -= 4;
        }
    }

    void openRubbish(GameObject go)
    {
        if (swipe != null)
        {
            swipe.enabled = false;
        }
        MainFacade.instance.SendNotification(NoticeType.RUBBISH_INFO, new object[] { true, go.GetComponent<ItemRubbish>().rubbishId });
    }

    /// <summary>
    /// A mode switch returns to page 1. Disabling this mode's button is what marks the mode active
    /// for paging and refresh.
    /// </summary>
    void showRubbish()
    {
        pageCount = rubbishPageCount;
        currentPage = 1;
        currentPageLabel.text = currentPage.ToString();
        fishBtn.isEnabled = true;
        rubbishBtn.isEnabled = false;
        rubbishBtn.tweenTarget.GetComponent<UISprite>().depth = 1;
        fishBtn.tweenTarget.GetComponent<UISprite>().depth = -1;
        tujianManage.fish.SetActive(false);
        tujianManage.rubbish.SetActive(true);
        setRubbishPage();
    }

    void showFish()
    {
        pageCount = fishPageCount;
        currentPage = 1;
        currentPageLabel.text = currentPage.ToString();
        unLockFish.text = dicMyFishes.Count.ToString();
        rubbishBtn.isEnabled = true;
        fishBtn.isEnabled = false;
        fishBtn.tweenTarget.GetComponent<UISprite>().depth = 1;
        rubbishBtn.tweenTarget.GetComponent<UISprite>().depth = -1;
        tujianManage.fish.SetActive(true);
        tujianManage.rubbish.SetActive(false);
        setFishPage();
    }
    private void trade()
    {
        MainFacade.instance.SendNotification(NoticeType.INPUT_CODE, true);
        if (swipe != null)
            swipe.enabled = false;
    }

    /// <summary>
    /// A negative y move goes back a page; any other move, including zero, goes forward.
    /// </summary>
    private void OnSwipe(SwipeGesture gesture)
    {
        if (gesture.Move.y < 0)
        {

            Debug.Log("page-1");
            upTujian();
        }
        else
        {

            Debug.Log("page+1");
            downTujian();
        }
    }

    /// <summary>
    /// Both paging methods rebuild the page of the active mode (its button is the disabled one), and
    /// pageCount bounds the range.
    /// </summary>
    public void upTujian()
    {
        if (currentPage - 1 > 0)
        {
            currentPage--;
            if (fishBtn.isEnabled) setRubbishPage(); else setFishPage();
            AudioSource audio = NGUITools.PlaySound(Resources.Load("sounds/book", typeof(AudioClip)) as AudioClip);
            audio.volume = GameMain.soundVol;
        }
    }

    public void downTujian()
    {
        if (currentPage + 1 <= pageCount)
        {
            currentPage++;
            if (fishBtn.isEnabled) setRubbishPage(); else setFishPage();
            AudioSource audio = NGUITools.PlaySound(Resources.Load("sounds/book", typeof(AudioClip)) as AudioClip);
            audio.volume = GameMain.soundVol;
        }

    }

    private void breed()
    {
        MainFacade.instance.SendNotification(NoticeType.BREEDING, true);
    }

    /// <summary>
    /// TUJIAN_SWIPE with a false body re-enables swiping. In either case it clears isOpenInfo and
    /// plays the selected item's tweens in reverse, which runs openTujianEnd to restore depth.
    /// selectItem must already be set.
    /// </summary>
    public void receiveNotice(INotification notification)
    {
        String noticeName = notification.Name;
        switch (noticeName)
        {
            case NoticeType.TUJIAN_SWIPE:
                if (!(bool)notification.Body)
                {
                    if (swipe != null)
                    {
                        swipe.enabled = true;
                    }
                }
                isOpenInfo = false;
                selectItem.GetComponent<TweenPosition>().PlayReverse();
                selectItem.GetComponent<TweenScale>().PlayReverse();
                break;
            case NoticeType.REFRESH_TUJIAN:
                // REFRESH_TUJIAN rebuilds the page of the active mode, the one whose button is
                // disabled.
                if (!fishBtn.isEnabled)
                {
                    setFishPage();
                }
                if (!rubbishBtn.isEnabled)
                {
                    setRubbishPage();
                }
                break;
        }
    }

    public IList<String> noticeList()
    {
        return list;
    }
}
