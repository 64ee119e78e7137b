/*
 * Sets up one fish-like item from its FishData when it starts. For the "head" id it downloads a
 * face texture. For other ids it derives type strings from the style name and assigns sprites. It
 * then places the item at its start point and attaches motion according to the move state.
 * ItemView receives the sprites and strings, and items with the "r" prefix also run a repeating
 * face blink through chained Invoke calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemCtrl : MonoBehaviour {
    private TweenPosition fishMove;
    public FishData fishData;
    public Transform item;
    public GameObject effect;
    private UISprite faceMcb;
    private UISprite styleMcb;
    private string fishType;
    private string fishFaceType;
    private string itemType;
    public GameObject bubblePostion;
    private float winkInterval = 0.4f;
    /// <summary>
    /// Set by initFish for "r" items and read just after in Start, so the blink loop starts only
    /// when initFish ran before this check.
    /// </summary>
    private bool isWink;
    void Start() {
        if (fishData != null) {
            // The id "head" marks an item whose face is an image downloaded from the URL held in
            // _Style; other ids build sprite names from _Style.
            if (fishData._Id.Equals("head"))
                StartCoroutine("initHead");
            else
                initFish();
            fishTrack();
        }
        if (isWink) {
            randomWink();
        }
    }
    IEnumerator initHead() {
        string head_url = fishData._Style;
        Debug.Log("down Img : " + head_url);
        // The coroutine waits on the WWW request; on error only the response text is logged and
        // the face texture is left unchanged.
        WWW download = new WWW(head_url);
        yield return download;
        if (download.error != null) {
            Debug.LogError(download.text);
        } else {
            UITexture img = item.Find("Face").GetComponent<UITexture>();
            img.mainTexture = download.texture;
            img.width = 80;
            img.height = 80;
        }
    }
    void initFish() {
        ItemView itemView = item.GetComponent<ItemView>();
        // For a style such as "r_r2_3", fishType becomes "r_r2" (up to the last underscore) and
        // itemType "r" (up to the first); a style without any underscore makes Substring throw.
        fishType = fishData._Style.Substring(0,fishData._Style.LastIndexOf("_"));
        itemView.fishId = fishData._Id;
        itemType = fishData._Style.Substring(0, fishData._Style.IndexOf("_"));
        // The "i_i1" type is treated as item type "k" whatever its prefix.
        if (fishType.Equals("i_i1"))
        {
            itemType = "k";
        }
        itemView.itemType = itemType;
        itemView.fishType = fishType;
        faceMcb = itemView.face;
        styleMcb = itemView.style;
        if (itemType.Equals("r"))
        {
            // Integer Random.Range excludes the upper bound, so one of the first two R_FACE_MF
            // names is picked.
            fishFaceType = SymbolNameConstans.R_FACE_MF[Random.Range(0, 2)];
            isWink = true;
        }
        else
            fishFaceType = fishType;
        initStyle();
    }
    
    void initStyle() {
        Vector3 size = Vector3.zero;
        Vector3 pos = Vector3.zero;
        string faceStyle = "";
        if (itemType.Equals("r"))
        {
            faceStyle = fishFaceType.Substring(fishFaceType.LastIndexOf("_")+1);
        }
        
        // Only "f_f1" and "i_i1" read constants; every other type leaves size and pos at zero.
        switch (fishType) {
            case "f_f1":
                size = SymbolNameConstans.F1_FACE;
                pos = SymbolNameConstans.F1_STYLE;
                break;
            case "i_i1":
                size = SymbolNameConstans.I1_FACE;
                pos = SymbolNameConstans.I1_STYLE;
                break;
            case "i_i3":
                break;
            case "i_i4":
                break;
            case "i_i5":
                break;
            case "i_i6":
                break;
            case "i_i7":
                break;
            case "k_k1":
                break;
            case "k_k2":
                break;
        }
        reStructFish();
    }

    private void reStructFish()
    {
        // The types "i_i50" and "i_i10" keep the style sprite already on the prefab; all others
        // show the full style name at its native pixel size.
        if (!fishType.Equals("i_i50") && !fishType.Equals("i_i10"))
        {
            if (styleMcb != null)
            {
                styleMcb.spriteName = fishData._Style;
                styleMcb.MakePixelPerfect();
            }
        }

        
        if (faceMcb != null)
        {
            if (faceMcb != null)
            {
                // The face sprite name is the face type plus one of the first three STAR_WINK
                // suffixes, chosen at random, the same way toWink builds it.
                faceMcb.spriteName = fishFaceType + SymbolNameConstans.STAR_WINK[Random.Range(0, 3)];
                faceMcb.MakePixelPerfect();
            }
        }
    }
    /**
     *@ 鱼运动轨迹
     */
    void fishTrack() {
        if (fishData != null) {
            // Every move state starts from the data's start point; "circle" then overrides this
            // position.
            transform.localPosition = new Vector3(fishData._StartX, fishData._StartY, 0);
            if (gameObject.name.Equals("stone"))
            {
                Debug.Log("123");
            }
            if (!fishData.isFlow)
            {
                gameObject.AddComponent<SingleFishBg>();
            }
            switch (fishData._MoveState) {
                case "line":
                    LineMove move = gameObject.AddComponent<LineMove>();
                    move.speedInPixel = fishData._Speed;
                    move.start = new Vector2(fishData._StartX, fishData._StartY);
                    move.end = new Vector2(fishData._Anthors[0].x, fishData._Anthors[0].y);
                    break;
                case "circle":
                    // The object sits on the first anchor and the item is offset by start minus
                    // anchor, so rotating the object swings the item around the anchor; start
                    // (100,0) with anchor (0,0) gives a 100-unit radius.
                    transform.localPosition = new Vector3(fishData._Anthors[0].x, fishData._Anthors[0].y, 0);
                    item.localPosition = new Vector3(fishData._StartX - fishData._Anthors[0].x, fishData._StartY - fishData._Anthors[0].y, 0);
                    if (effect != null)
                    {
                        effect.transform.localPosition = item.localPosition;
                    }
                    // The sign of _Speed picks the direction and its size is degrees per second:
                    // speed 90 gives one looping full turn every 360/90 = 4 seconds.
                    float turns = fishData._Speed > 0 ? 1 : -1;
                    iTween.RotateBy(gameObject, iTween.Hash("z",turns, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.loop, "time",360/ Mathf.Abs(fishData._Speed)));
                    break;
                case "straight":
                    // The direction is the vector from the start to the first anchor, not
                    // normalized here.
                    Vector2 direction = new Vector2(fishData._Anthors[0].x - fishData._StartX, fishData._Anthors[0].y - fishData._StartY);
                    StraightMove smove = gameObject.AddComponent<StraightMove>();
                    smove.speedInPixel = fishData._Speed;
                    smove.direction = direction;
                    break;
                case "suck":
                    InvokeRepeating("suckAction", 0, 0.1f);
                    break;
                case "static":
                    // An "r" item has a one-in-ten chance to enable its Animator later, after 1.2
                    // seconds when gameModelLimit is set and after 2 seconds otherwise.
                    if (itemType.Equals("r")&&Random.Range(0, 10)==0)
                    {
                        if (GameData.gameModelLimit)
                        {
                            Invoke("playShake", 1.2f);
                        }
                        else
                        {
                            Invoke("playShake", 2f);
                        }
                    }
                    break;
            }
        }
    }
    void playShake() {
        gameObject.GetComponent<Animator>().enabled=true;
    }
    void suckAction() {
        // Distance is measured in screen pixels of the current camera; only within 720 pixels does
        // the item get a 0.09-second linear tween toward the bubble, which fits inside the
        // 0.1-second repeat.
        Vector3 posA = GameMain.currentCamera.WorldToScreenPoint(transform.position);
        Vector3 posB = GameMain.currentCamera.WorldToScreenPoint(bubblePostion.transform.position);
        float dis = Vector3.Distance(posA, posB);
        if (dis< 720f)
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", bubblePostion.transform.position, "easeType", iTween.EaseType.linear, "speed", 3f,"time",0.09f));
        }
    }

    public void onPositionFinished() {
        Vector3 swap;
        // When the tween starts strictly inside x ±358, the next leg goes to the opposite edge 200
        // units higher: with the first anchor at x -360 and from (0,50), the target is (360,250);
        // otherwise the old start is reused.
        if (fishMove.from.x < 358f && fishMove.from.x > -358f) {
            if (fishData._Anthors[0].x == -360f) {
                swap = new Vector3(360f, fishMove.from.y + 200, 0);
            } else {
                swap = new Vector3(-360f, fishMove.from.y + 200, 0);
            }
        } else {
            swap = fishMove.from;
        }
        // From and to are swapped before the restart, so the tween runs on from where it just
        // ended.
        fishMove.from = fishMove.to;
        fishMove.to = swap;
        fishMove.ResetToBeginning();
        fishMove.enabled = true;
    }
    void randomWink() {
        // Integer Random.Range(0,3) waits 0, 1 or 2 seconds before the first blink.
        Invoke("toNormal", Random.Range(0,3));
    }
    void toWink() {
        faceMcb.spriteName = fishFaceType + SymbolNameConstans.STAR_WINK[Random.Range(0, 3)];
        Invoke("toNormal", Random.Range(0, 3));
    }
    /// <summary>
    /// toNormal clears the face sprite and toWink restores it 0.1 seconds later, then schedules the
    /// next clear; the two invoke each other without end.
    /// </summary>
    void toNormal() {
        faceMcb.spriteName = "";
        Invoke("toWink", 0.1f);
    }
    public void flyEnd(GameObject go) {
        Destroy(go);
    }
}

/// <summary>
/// Holds the face and style sprites and the type strings that initFish copies in.
/// </summary>
public class ItemView : MonoBehaviour {
    public UISprite face;
    public UISprite style;

    public string itemType;
    public string fishType;
    public string fishId;

    void Awake() {

    }
}
