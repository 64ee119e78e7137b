/*
 * Shows the player's strength and spends it before a game. Awake reads user from the gamedata
 * proxy, and receiveNotice handles three notices: count_down ticks update the timer and strength,
 * use_strength checks and deducts a cost and then plays the ride tween, and show_strength deducts
 * GameData.through_str. lightEnd shows the light effect and starts the game 0.3 seconds later.
 */
using System.Collections.Generic;
using com.almetor.core;
using LitJson;
using PureMVC.Interfaces;
using UnityEngine;

public class StrengthScript : MonoBehaviour, IPanel
{
    public Transform addPoint;
    public UISprite bg;
    public GameObject ridAnimation;
    public GameObject lightRidAni;
    public UILabel strengthPoint;
    public GameObject countDown;
    public UILabel min;
    public UILabel sec;

    private User user;
    private readonly float movAmount = 25f;

    private IList<string> list = new List<string>();

    private int point;
    private int strengthType;
    private Color normalColor = new Color(1f, 1f, 1f, 1f);
    private Color overCeilingColor = new Color(0f, 1f, 1f, 1f);
    private GameObject tilixing;
    private GameObject kaishiguang;
    public GameObject kaishiguangParent;
    /// <summary>
    /// The prefab tween target is saved in Awake. callBackStrength overwrites the tween's to, so
    /// type 0 targets are derived from this copy instead of drifting with each spend.
    /// </summary>
    private Vector3 ridTo;

    private void Awake()
    {
        // The list is filled before the panel is handed to MediatorCreate, so noticeList already
        // returns all three names.
        list.Add("count_down");
        list.Add("use_strength");
        list.Add("show_strength");
        new MediatorCreate(this);
        user = ((MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy")).user;
        strengthPoint.text = user.strength.ToString();
        if (user.strength > user.strength_ceiling)
        {
            strengthPoint.color = overCeilingColor;
        }
        tilixing = Resources.Load("effects/tilixing", typeof(GameObject)) as GameObject;
        kaishiguang = Resources.Load("effects/kaishiguang", typeof(GameObject)) as GameObject;
        NGUITools.AddChild(ridAnimation, tilixing);
        NGUITools.AddChild(kaishiguangParent, kaishiguang);
        ridTo = ridAnimation.GetComponent<TweenPosition>().to;
    }

    /// <summary>
    /// data[0] is the seconds left and data[1] the strength to show; for example, 125 seconds gives
    /// min "2" and sec "05".
    /// </summary>
    private void remainTime(int[] data)
    {
        strengthPoint.text = data[1].ToString();
        // Only at exactly 180 seconds is the shown value stored into user. At or above the ceiling
        // the countdown is hidden, with an equal value shown in normalColor and a higher one in
        // overCeilingColor.
        if (data[0] == 180)
        {
            user.strength = data[1];
            strengthPoint.text = user.strength.ToString();
            if (user.strength >= user.strength_ceiling)
            {
                if (user.strength == user.strength_ceiling)
                {
                    strengthPoint.color = normalColor;
                }
                else
                {
                    strengthPoint.color = overCeilingColor;
                }
                countDown.SetActive(false);
            }
            else
            {
                if (strengthPoint.color != normalColor)
                {
                    strengthPoint.color = normalColor;
                }
            }
        }
        var min = (data[0] / 60).ToString();
        var sec = data[0] % 60 < 10 ? "0" + (data[0] % 60).ToString() : (data[0] % 60).ToString();
        this.min.text = min;
        this.sec.text = sec;
    }

    private void toBuyStrength()
    {
        MainFacade.instance.SendNotification("get_strength", true);
    }

    public void targetEnd()
    {

    }

    public void lightEnd()
    {
        kaishiguangParent.SetActive(true);
        // Invoke calls the method by name, so renaming invokeStartGame stops the game start
        // without any error.
        Invoke("invokeStartGame", 0.3f);
    }

    private void invokeStartGame()
    {
        ridAnimation.SetActive(false);
        MainFacade.instance.SendNotification("game_start");
    }

    private void callBackStrength()
    {
        // Spent from full, regeneration counts from now, not from when the strength was last full.
        if (user.strength >= user.strength_ceiling)
        {
            user.strength_time = System.DateTime.Now.ToString();
        }
        // There is no check here, because the use_strength branch has already rejected any cost
        // above the current strength.
        user.strength -= point;
        GameMain.countDownCtrl.GetComponent<CountDown>().startTime(null);
        GameMain.isUseReturnBtn = false;
        strengthPoint.text = user.strength.ToString();
        strengthPoint.GetComponent<Animator>().enabled = true;
        strengthPoint.GetComponent<Animator>().Play("fontScale");
        TweenPosition bgAni = ridAnimation.GetComponent<TweenPosition>();
        // For example, a to of (100, -200) with this panel at x 40 gives (60, -200).
        if (strengthType == 0)
        {
            // Type 0 shifts the prefab's tween target left by this panel's x offset; other types use
            // a fixed target.
            bgAni.to = ridTo - new Vector3(transform.localPosition.x, 0f, 0f);
        }
        else
        {
            if (UILayer.dicPanels.ContainsKey("InputNicknamePanel"))
            {
                bgAni.to = new Vector3(25f, -310f, 0f);
            }
            else
            {
                bgAni.to = new Vector3(25f, -310f, 0f);
            }
        }

        // The spent strength and any new strength_time are saved as JSON under "user".
        PlayerPrefs.SetString("user", JsonMapper.ToJson(user));
        ridAnimation.SetActive(true);
    }

    public void receiveNotice(INotification notification)
    {
        switch (notification.Name)
        {
            case "count_down":
                // Unity compares a destroyed component to null as true, so a tick that arrives
                // after this panel is destroyed is ignored.
                if (this != null)
                {
                    if (countDown != null)
                    {
                        countDown.SetActive(true);
                    }
                    var data = new int[2];
                    // The body is an object[] of two boxed ints: the timer first, then the
                    // strength.
                    data[0] = (int)((object[])notification.Body)[0];
                    data[1] = (int)((object[])notification.Body)[1];
                    remainTime(data);
                }

                break;
            case "use_strength":
                point = (int)notification.Body;
                // A cost larger than the current strength shows the out_panel message and spends
                // nothing. A cost equal to the strength is allowed and leaves 0.
                if (user.strength - point < 0)
                {
                    MainFacade.instance.SendNotification("out_panel", I18N.text(1042));
                    return;
                }
                else 
                {
                    // A cost above 10 is type 1, any other type 0.
                    strengthType = 0;
                    // For example, a cost of 12 is type 1 and a cost of 10 is type 0.
                    if (point > 10)
                    {
                        strengthType = 1;
                    }
                    callBackStrength();
                }

                break;
            case "show_strength":
                // Deducts GameData.through_str, restarts the countdown and then shows the new
                // value.
                user.strength -= GameData.through_str;
                GameMain.countDownCtrl.GetComponent<CountDown>().startTime(null);
                GameMain.isUseReturnBtn = false;
                strengthPoint.text = user.strength.ToString();
                break;
        }
    }
    /// <summary>
    /// Returns the names of the notices that receiveNotice handles.
    /// </summary>
    public IList<string> noticeList()
    {
        return list;
    }
}
