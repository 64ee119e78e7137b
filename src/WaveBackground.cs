/*
 * Scrolls a container of background decorations down with the camera. Each time it has moved a set
 * distance, it instantiates a sky, star or new-player item as a child, randomizes it and places it
 * near the top of the screen through reposition. GameData.currentBg, derived from distance in
 * limit mode, picks the item kind and spacing and sets the static starStyle. The oldest child is
 * destroyed below the screen, and at one exact distance a big fish starts moving.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;

public class WaveBackground : MonoBehaviour, IPanel
{
    IList<string> list = new List<string>();
    public GameObject[] skyBgGrid;
    public GameObject[] starBgGrid;
    public GameObject starBg;
    public GameObject seaBg;

    public static int starStyle = 1;            //最远的背景星星的类型

    private float addCtr = 2;
    private float detalAdd = 1; // amount added to removeCtr
    /// <summary>
    /// Scroll distance between spawns, indexed by currentBg: 150 for sky (0) and 100 for stars (1).
    /// New players always use the first.
    /// </summary>
    float[] bgItemHeight = new float[] { 150, 100 };   //background item height to create
    public GameObject bigFish;

    bool mReposition = false;
    public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

    // Zed Scale Spacing
    float increaseZ = 0;
    GameObject addWave;
    GameObject addConstellation;    //starBg 下一层星座大背景
    GameObject addStone;
    GameObject addCloud;

    int removeCtr;
    int windCtr;

    bool isEnd;

    bool isEndBg;

    float initBgY;    //下一个背景元素生成的参考点

    public GameObject newPlayerBgStar;

    int _index;

    int bigFishAppearLength;

    void Awake()
    {
        list.Add("reach_finish");
        new MediatorCreate(this);

        initBgY = transform.localPosition.y;

        if (GameData.isNewPlayer)
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }

        // removeCtr starts at the number of children already in the container and grows by
        // detalAdd per item placed in reposition.
        removeCtr = transform.childCount;

        enabled = true;

        // Limit mode uses BIG_FISH_APPEAR[0]. Otherwise any level divisible by 6, such as 6, 12 or
        // 0, uses BIG_FISH_APPEAR[1], and a level such as 7 gets -1.
        if (GameData.gameModelLimit)
        {
            bigFishAppearLength = ViewConstants.BIG_FISH_APPEAR[0];
        } else
        {
            if (GameData.currentGameLevel % 6 == 0)
                bigFishAppearLength = ViewConstants.BIG_FISH_APPEAR[1];
            else
                bigFishAppearLength = -1;
        }
    }

    void Start()
    {
        // In limit mode the first item comes from Update's distance check instead of from here.
        if (!GameData.gameModelLimit)
        {
            createWave();
        }
        
        thisTran = transform;
    }

    Transform thisTran;
    Transform tempT;
    void Update()
    {
        // Only isPause is checked, so the container also scrolls before the game has started.
        if (!GameMain.isPause)
            thisTran.Translate(new Vector3(0, -CameraData.speed * Time.deltaTime, 0));

        if (GameData.gameModelLimit)
        {
            // The quotient is integral: a distance below one CHANGE_BG_LENGTH gives -1, the next
            // span gives 0, and two spans or more are capped at 1.
            GameData.currentBg = InGameStatisScript.moveDistance / ViewConstants.CHANGE_BG_LENGTH - 1;
            if (GameData.currentBg >= 1)
                GameData.currentBg = 1;
        }

        // Exact equality, so the fish starts only on a frame whose distance equals this value. It
        // fires once: the length is then cleared to -1.
        if (InGameStatisScript.moveDistance == bigFishAppearLength)
        {
            bigFishAppearLength = -1;
            bigFish.GetComponent<SingleBg>().enabled = true;
            iTween.MoveBy(bigFish, iTween.Hash("x", -10f, "easetype", iTween.EaseType.linear, "time", 50f));
        }

        // The > -1 test comes first, so a currentBg of -1 spawns nothing and never indexes
        // bgItemHeight with -1.
        if (!GameData.isNewPlayer)
        {
            // Example: with initBgY 0 and currentBg 0, a local y of -152 gives 152 >= 150, so an
            // item spawns.
            if (GameData.currentBg > -1 && (initBgY - transform.localPosition.y) >= bgItemHeight[GameData.currentBg])
            {
                // The reference restarts at the current position, so the 2 extra units of that
                // example are not carried into the next spacing.
                initBgY = transform.localPosition.y;
                createWave();
            }
        }
        else
        {
            if ((initBgY - transform.localPosition.y) >= bgItemHeight[0])
            {
                initBgY = transform.localPosition.y;
                createWave();
            }
        }

        #region 背景星星类型不同判断
        // Values other than -1, 0 and 1 leave starStyle as it was.
        switch (GameData.currentBg)
        {
            case -1:
                starStyle = 1;
                break;
            case 0:
                starStyle = 4;
                break;
            case 1:
                starStyle = 5;
                break;
        }
        #endregion

        // Only child 0, the oldest, is tested, so at most one child is destroyed per frame, once
        // its screen y is under -300.
        if (transform.childCount > 0 && GameMain.currentCamera.WorldToScreenPoint(transform.GetChild(0).position).y < -300)
        {
            Destroy(transform.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// Instantiates the next item for the current mode and sets detalAdd for it, then hands it to
    /// reposition. If no case matches, addWave keeps its previous value.
    /// </summary>
    void createWave()
    {
        if (GameData.isNewPlayer)
        {
            detalAdd = 4;
            addWave = NGUITools.AddChild(gameObject, newPlayerBgStar);
            createGStar("g_newplay_lizi");
        }
        else if(GameData.currentBg == 1)
        {
            detalAdd = 4;
            addWave = NGUITools.AddChild(gameObject, starBgGrid[0]);
            addConstellation = NGUITools.AddChild(gameObject, starBgGrid[1]);
            // The constellation sprite sits two levels down. Integer Random.Range excludes 12, so
            // its name is "0" to "11".
            UISprite uis = addConstellation.transform.GetChild(0).GetChild(0).GetComponent<UISprite>();
            uis.spriteName = Random.Range(0, 12).ToString();
            uis.MakePixelPerfect();

            createGStar("g_star");
            if (Random.Range(0, 8) == 0)
            {
                addStone = NGUITools.AddChild(gameObject, starBgGrid[2]);
                Transform child = addStone.transform.GetChild(Random.Range(0, addStone.transform.childCount));
                child.localPosition = new Vector3(child.localPosition.x + Random.Range(-50f, 50f), child.localPosition.y + Random.Range(-30f, 30f), 0f);
                child.gameObject.SetActive(true);
            } else
            {
                // Cleared so that reposition never moves a stone from an earlier call; a stone
                // appears with odds of 1 in 8.
                addStone = null;
            }

            if (!isEndBg && GameData.gameModelLimit)
            {
                isEndBg = true;

                starBg.AddComponent<ColorTween>();
            }
        }
        else if (GameData.currentBg == 0)
        {
            addWave = NGUITools.AddChild(gameObject, skyBgGrid[0]);
            detalAdd = 2;
            // The sky prefab must have at least three children, and one of the first three is
            // shown.
            addWave.transform.GetChild(Random.Range(0, 3)).gameObject.SetActive(true);
            // An angle of 0, 1 or 2 gives 0, 180 or 360 degrees about y, so the item is mirrored
            // in one case out of three.
            int angle = Random.Range(0, 3);
            addWave.transform.localRotation = Quaternion.Euler(0, 180 * angle, 0);

            if (seaBg != null)
            {
                seaBg.GetComponent<SingleBg>().enabled = true;
            }

            if (Random.Range(0, 8) == 0)
            {
                //附近背景，比如漂浮在天上的城堡
                addCloud = NGUITools.AddChild(gameObject, skyBgGrid[1]);
                Transform child = addCloud.transform.GetChild(Random.Range(0, addCloud.transform.childCount));
                child.localPosition = new Vector3(child.localPosition.x + Random.Range(-50f, 50f), child.localPosition.y + Random.Range(-30f, 30f), 0f);
                child.gameObject.SetActive(true);
            }
            else
            {
                addCloud = null;
            }
        }

        reposition();
    }

    void createGStar(string starType)
    {
        // With n children, Random.Range(0, n + 1) yields 0 to n, so 0 to n picks are made. For n =
        // 5 and a roll of 2, three picks are made.
        int flyToCount = addWave.transform.childCount - Random.Range(0, addWave.transform.childCount + 1);
        for (int i = 0; i < flyToCount; i++)
        {
            // Destroy waits until the end of the frame, so childCount is unchanged in this loop
            // and a child picked twice is removed once. The loop below also still visits picked
            // children.
            Destroy(addWave.transform.GetChild(Random.Range(0, addWave.transform.childCount)).gameObject);
        }

        if (addWave.transform.childCount > 0)
        {
            int count = addWave.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                Transform child = addWave.transform.GetChild(i);
                child.localPosition = new Vector3(child.localPosition.x + Random.Range(-50f, 50f), child.localPosition.y + Random.Range(-30f, 30f), child.localPosition.z);
                UISprite uis = child.GetChild(0).GetComponent<UISprite>();
                // Names become starType plus 1 to 3, such as g_star2, and each child's first child
                // must hold the UISprite.
                uis.spriteName = starType + Random.Range(1, 4).ToString();
                uis.MakePixelPerfect();
            }
        }
    }

    /// <summary>
    /// Recalculate the position of all elements within the tiled panel.
    /// </summary>

    void reposition()
    {
        mReposition = false;
        int rCtrWidth = -2;
        int rCtrHight= -6;

        // When createWave has not set addWave, every active child already present is laid out on a
        // two-column grid instead.
        if (addWave == null)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform t = transform.GetChild(i);

                if (NGUITools.GetActive(t.gameObject))
                {
                    // With WAVE_RADIO as R, active children go to (-2R, -6R), (-1R, -5R), (-2R,
                    // -4R) and so on, each at a larger z offset.
                    float depth = t.localPosition.z + increaseZ;
                    Vector3 pos = new Vector3(ViewConstants.WAVE_RADIO * rCtrWidth, ViewConstants.WAVE_RADIO * rCtrHight, depth);
                    if (Application.isPlaying)
                    {
                        t.localPosition = pos;
                        // On a first layout the panels get depths 0, -1, -2 and so on, so later
                        // children draw behind earlier ones.
                        t.gameObject.AddComponent<UIPanel>().depth = -(int)increaseZ;
                    }

                    rCtrWidth++;
                    if (rCtrWidth > -1)
                        rCtrWidth = -2;

                    rCtrHight += 1;
                    increaseZ++;
                }
            }
        } else
        {
            rCtrWidth = (rCtrWidth + removeCtr - 1) % 2 == 0 ? -2 : -1;
            rCtrHight = rCtrHight + removeCtr - 1;

            // A world point at the screen's left edge and screen y Screen.height +
            // SCREEN_POSITION_200, where new items are placed.
            Vector3 createP = GameMain.currentCamera.ScreenToWorldPoint(new Vector3(0, Screen.height + ViewConstants.SCREEN_POSITION_200, 0));

            bool isSea = false;
            bool isStar = false;

            if (GameData.currentBg == 0)
            {
                addWave.transform.position = createP;
                addWave.transform.localPosition = new Vector3(360f, addWave.transform.localPosition.y, 0);

                if (addCloud != null)
                {
                    addCloud.transform.position = createP;
                }

                isSea = true;
            } else if (GameData.currentBg == 1)
            {
                addWave.transform.position = createP;

                if (addStone != null)
                {
                    addStone.transform.position = createP;
                }

                isStar = true;
            } else
            {
                addWave.transform.position = createP;
                // Other items, such as new-player stars while currentBg is -1, go 300 units lower
                // in local y.
                addWave.transform.localPosition = new Vector3(addWave.transform.localPosition.x, addWave.transform.localPosition.y - 300, 0);
            }

            if (isSea)
            {
                // A sky item survives with odds of 1 in 3 (a roll of 1 out of 0 to 2); the rest
                // are destroyed.
                if (Random.Range(0, 3) == 1)
                {
                    addWave.SetActive(true);
                } else
                {
                    Destroy(addWave);
                }
            }
            else if(isStar)
            {
                addWave.SetActive(true);
                // A constellation is kept 1 time in 20, at a random local x from 180 to 540, with
                // a panel depth below earlier items.
                if (Random.Range(0, 20) == 1)
                {
                    addConstellation.transform.position = createP;
                    addConstellation.transform.localPosition = new Vector3(Random.Range(180f, 540f), addConstellation.transform.localPosition.y, 0);
                    addConstellation.AddComponent<UIPanel>().depth = -(int)increaseZ;
                    addConstellation.SetActive(true);
                }
                else
                {
                    Destroy(addConstellation);
                }
            } else
            {
                addWave.SetActive(true);
            }

            // Each placed item raises increaseZ by 1 and removeCtr by detalAdd: 2 for sky items, 4
            // for star and new-player items.
            increaseZ++;
            removeCtr += (int)detalAdd;
        }
    }

    public void receiveNotice(INotification notification)
    {
        string name = notification.Name;
        switch (name)
        {
            case "reach_finish":
                isEnd = true;
                break;
        }
    }

    public IList<string> noticeList()
    {
        return list;
    }
}
