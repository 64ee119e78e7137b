/*
 * Runs a bubble selection wheel. Awake arranges the slots, shows only the bubbles the user owns
 * and stops the wheel's control colliders from touching visible bubbles. Dragging turns
 * bubbleRound, and a swipe snaps it to the nearest 45-degree step; after a delay the info panel
 * shows the price, title and description for currentBubble. unLock spends diamonds through a
 * server request whose reply is handled in callBackUser. chooseBubble sets the buff flags for the
 * chosen bubble's skill and announces it. currentBubble indexes both bubbles and bubblesPrice, so
 * it must stay below 9.
 */
using UnityEngine;
using System;
using DG.Tweening;
using SimpleJSON;

public class ChooseBubble : MonoBehaviour {
    /// <summary>
    /// Diamond price per bubble index. The normal bubble at index 4 is free. showInfoPanel and
    /// unLock read this array with currentBubble, so it needs an entry for every bubbles index.
    /// </summary>
    private readonly int[] bubblesPrice = { 100, 100, 100, 100, 0, 100, 100, 100, 100 };

    public GameObject[] bubbles;

    public UILabel bubbleTitle;
    
    public UILabel bubbleInfo;

    public UILabel bubblePrice;

    public int lastBubble = 4;

    public int currentBubble = 2;

    public TweenPosition infoPanel;

    public GameObject currentBubbleObj;
    
    /// <summary>
    /// Entries of the user's comma-separated bubble list. Each entry must parse as an integer index
    /// into bubbles.
    /// </summary>
    private string[] isLockBubble;

    private User user;

    public UIButton goButton;

    public Transform bubbleRound;

    public Collider collider1;
    
    public Collider collider2;

    public BoxCollider[] roundCtrlCollider;

    /// <summary>
    /// Index of the free default bubble; Awake checks the stored last-played bubble against it.
    /// </summary>
    private int normalBubble = 4;
    
    void Awake()
    {
        // GetInt returns 0 for a missing key, so a first run skips the swap. If the last played
        // bubble is something other than 0 or 4, for example 6, the parent slots of the normal
        // bubble and bubble 2 trade places.
        if (PlayerPrefs.GetInt("playBubble") != 0 && PlayerPrefs.GetInt("playBubble") != normalBubble)
        {
            Vector3 normalSlotPosition = bubbles[normalBubble].transform.parent.localPosition;
            bubbles[normalBubble].transform.parent.localPosition = bubbles[2].transform.parent.localPosition;
            bubbles[2].transform.parent.localPosition = normalSlotPosition;
        }
        user = ((MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy")).user;
        isLockBubble = user.bubbles.Split(',');
        // Only slots listed by the user are activated. A list like "0,4,7" shows those three
        // slots.
        for (int i = 0; i < isLockBubble.Length; i++)
        {
            bubbles[int.Parse(isLockBubble[i])].transform.parent.gameObject.SetActive(true);
        }

        // Slots are activated before this loop because the loop below pairs only active slots.
        // Reordering these steps would leave newly shown bubbles still colliding with the
        // controls.
        Physics.IgnoreCollision(collider1, collider2);
        foreach (var roundCtrl in roundCtrlCollider)
        {
            foreach (var bubble in bubbles)
            {
                if (bubble.transform.parent.gameObject.activeSelf)
                {
                    Physics.IgnoreCollision(roundCtrl, bubble.GetComponent<BoxCollider>());
                }
            }
        }
        
        currentBubbleObj = bubbles[currentBubble];
    }

    void Start ()
    {
        // The wheel's position tween starts after 1 s, and the first info panel appears after 1.8
        // s. outEnd becomes true only at that second step.
        Invoke("chooseBubbleStart", 1f);
        Invoke("startShowInfoPanel", 1.8f);
    }

    void startShowInfoPanel()
    {
        outEnd = true;
        showInfoPanel();
    }

    void chooseBubbleStart()
    {
        GetComponent<TweenPosition>().enabled = true;
    }

    private bool outEnd;

    void OnDrag(DragGesture gesture)
    {
		// Every 15 units of horizontal drag turn the wheel 1 degree, in the opposite direction to
		// the drag.
		rotationValue = -gesture.DeltaMove.x/15;
		bubbleRound.Rotate(new Vector3(0, 0, rotationValue));
    }
	
	private float rotationValue;
    
    void OnSwipe(SwipeGesture gesture)
    {
        // Cancelling first means a rapid series of swipes leaves only one pending panel show.
        CancelInvoke("showInfoPanel");
        float snapOffset = bubbleRound.eulerAngles.z;
        // Snaps to the nearest multiple of 45. At z = 100, the remainder is 10, so the offset is
        // -10 and the target is 90. At z = 130, the remainder is 40, so the offset is +5 and the
        // target is 135.
        snapOffset = snapOffset % 45 <= 22.5f ? -snapOffset % 45 : 45 - snapOffset % 45;
        RotationToChoose rtc;
        // The snapping component is added once and then reused on later swipes.
        if (bubbleRound.gameObject.GetComponent<RotationToChoose>() == null)
        {
            rtc = bubbleRound.gameObject.AddComponent<RotationToChoose>();
        }else
        {
            rtc = bubbleRound.gameObject.GetComponent<RotationToChoose>();
        }
        rtc.angle = bubbleRound.eulerAngles.z + snapOffset;
        rtc.from = bubbleRound.eulerAngles.z;

        bubbles[currentBubble].transform.parent.GetComponent<BubbleAnimation>().setShakeIntensely();
        goButton.isEnabled = true;
        infoPanel.GetComponent<BubbleIsLock>().IsLock = false;
        infoPanel.gameObject.SetActive(false);
        Invoke("showInfoPanel", 0.5f);
    }

    public void choose()
    {
        CancelInvoke("showInfoPanel");
        // A currentBubble of -1 means no bubble is selected, so nothing is shaken or hidden.
        if (currentBubble > -1)
        {
            bubbles[currentBubble].transform.parent.GetComponent<BubbleAnimation>().setShakeIntensely();
            infoPanel.GetComponent<BubbleIsLock>().IsLock = false;
            infoPanel.gameObject.SetActive(false);
            // Before the startup show at 1.8 s has run, the panel is not rescheduled here; that
            // startup call displays it.
            if (outEnd)
            {
                Invoke("showInfoPanel", 0.5f);
            }
        }
    }

    void showInfoPanel()
    {
        bubblePrice.text = bubblesPrice[currentBubble] + "";
        bubbleTitle.text = I18N.text(ViewConstants.bubbleNameLabels[currentBubble]);
        bubbleInfo.text = I18N.text(ViewConstants.bubbleInfoLabels[currentBubble]);
        infoPanel.gameObject.SetActive(true);
    }

    void unLock()
    {
        // The request is sent only when the balance covers the price. With 150 diamonds and a
        // price of 100 it is sent; with 80 the not-enough message appears instead.
        if (user.diamonds - bubblesPrice[currentBubble] >= 0)
        {
            // This busy indicator is switched off again at the top of callBackUser, whatever the
            // reply.
            MainFacade.instance.SendNotification("connection_panel", true);
            HttpResponse.sendByJava("userDatas/updateDiamonds.html", callBackUser, "userId=" + user.user_id, "diamonds=" + bubblesPrice[currentBubble]);
        }
        else
        {
            MainFacade.instance.SendNotification("out_panel", I18N.text(1003));
        }
    }


    private void callBackUser(string json)
    {
        MainFacade.instance.SendNotification("connection_panel", false);
        var jsonFull = JSON.Parse(json);
        // The literal reply "error" marks a failed connection, not a server-side error field.
        if (json.Equals("error"))
        {
            MainFacade.instance.SendNotification("connection_break");
            return;
        }
        if (jsonFull["error"] != null && !jsonFull["error"].Value.Equals(""))
        {
            // Error code 1001 shows the same not-enough-diamonds message as unLock. Other
            // non-empty error codes show nothing.
            if (jsonFull["error"].Value.Equals("1001"))
            {
                MainFacade.instance.SendNotification("out_panel", I18N.text(1003));
            }
        }
        else
        {
            // On success, the balance is refreshed from the reply and the unlock is stored locally
            // as "1" under a key that ends with the bubble index.
            this.user = ((MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy")).takeBalances(EncapsulateUser.encapsulation(json));
            PlayerPrefs.SetString("isLockBubble" + currentBubble, 1 + "");
            goButton.isEnabled = true;
            infoPanel.GetComponent<BubbleIsLock>().IsLock = false;
            MainFacade.instance.SendNotification("consume");
        }
    }

    void chooseBubble(GameObject go)
    {
        // Clipping is switched off so the chosen bubble stays visible once it moves outside the
        // wheel's panel area.
        bubbleRound.GetComponent<UIPanel>().clipping = UIDrawCall.Clipping.None;
        UILayer.removePanel("Pearls");
        GameObject chosenBubble;
        // Index 0 picks a random bubble. Range with ints excludes its upper bound, so the result
        // is 1 through bubbles.Length - 1. playBubble still stores 0.
        if (currentBubble == 0)
        {
            chosenBubble = bubbles[UnityEngine.Random.Range(1, bubbles.Length)];
        }else
        {
            chosenBubble = bubbles[currentBubble];
        }
        PlayerPrefs.SetInt("playBubble", currentBubble);
        Destroy(chosenBubble.GetComponent<BoxCollider>());
        // Passive skills set a buff flag. invincible and rush only mark the skill as not passive.
        switch (chosenBubble.GetComponent<BubbleSkills>().skillType)
        {
            case BubbleSkills.bubbleType.clear:
                GameData.isPassiveSkill = true;
                BuffData.isLucky = true;
                break;
            case BubbleSkills.bubbleType.doubleHealth:
                GameData.isPassiveSkill = true;
                BuffData.HP = 2;
                GameData.isDoubleHp = true;
                break;
            case BubbleSkills.bubbleType.doubleScore:
                GameData.isPassiveSkill = true;
                BuffData.isDoubleScore = true;
                break;
            case BubbleSkills.bubbleType.invincible:
                GameData.isPassiveSkill = false;
                break;
            case BubbleSkills.bubbleType.rush:
                GameData.isPassiveSkill = false;
                break;
            case BubbleSkills.bubbleType.lowSpeed:
                GameData.isPassiveSkill = true;
                BuffData.isLow = true;
                break;
        }
        MainFacade.instance.SendNotification("choose_bubble", chosenBubble);
        go.SetActive(false);
    }
}
