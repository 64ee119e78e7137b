/*
 * Runs the countdown that resumes play after a "to_revive" notice. A true body first revives the
 * bubble with a four-second invincible buff. Then, 0.5 s later, the bubble text plays, and 1.8 s
 * after that gameGo shows the go text, resets camera speed and unpauses. beginBubblego marks a
 * pending countdown: gameGo clears it and losing focus cancels it. The steps are chained with
 * Invoke.
 */
using PureMVC.Interfaces;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PauseGo : MonoBehaviour, IPanel
{
    public GameObject bubbleFont;
    public GameObject goFont;
    public GameObject bubble;

    IList<string> list = new List<string>();

    void Awake()
    {
        list.Add("to_revive");
        new MediatorCreate(this);
    }

    void delayBubbleFont()
    {
        playTween();
        bubbleFont.SetActive(true);
        // Invoke and CancelInvoke find methods by their string names, so renaming a step means
        // updating every such string.
        Invoke("gameGo", 1.8f);
    }

    void gameGo()
    {
        UILayer.removePanel("NoClick");
        GameMain.isUseReturnBtn = true;

        goFont.SetActive(true);
        goFont.GetComponent<TweenAlpha>().Play();
        goFont.GetComponent<TweenScale>().Play();

        // A low-buff run resumes at the fixed camera speed 0.2; otherwise CameraData.init sets it.
        if (BuffData.isLow)
        {
            CameraData.setSpeed(0.2f);
        } else
        {
            CameraData.init();
        }

        iTween.Resume();
        GameMain.isPause = false;
        GameMain.isStart = true;
        GameMain.isFinger = true;

        // Lets the next notice start a new countdown rather than restart a pending one.
        beginBubblego = false;
    }

    void playTween()
    {
        bubbleFont.GetComponent<TweenAlpha>().Play();
        bubbleFont.GetComponent<TweenPosition>().Play();
        bubbleFont.GetComponent<TweenScale>().Play();
    }

    void resetTween()
    {
        bubbleFont.SetActive(false);
        goFont.SetActive(false);

        bubbleFont.GetComponent<TweenAlpha>().ResetToBeginning();
        bubbleFont.GetComponent<TweenPosition>().ResetToBeginning();
        bubbleFont.GetComponent<TweenScale>().ResetToBeginning();

        goFont.GetComponent<TweenAlpha>().ResetToBeginning();
        goFont.GetComponent<TweenScale>().ResetToBeginning();
    }

    void delayBuffNormal()
    {
        BuffData.currentBuff = "normal";
    }

    public void receiveNotice(INotification notification)
    {
        string name = notification.Name;
        switch (name)
        {
            case "to_revive":
                // The body is cast to bool, so a notice with any other body throws here.
                bool isGet = (bool)notification.Body;
                // A second notice while a sequence is pending cancels the scheduled steps and
                // schedules them again from the start. beginBubblego stays true in that case.
                if (!beginBubblego)
                {
                    beginBubblego = true;

                    if (isGet)
                    {
                        BubbleFace bubbleFace = bubble.GetComponent<BubbleFace>();
                        bubbleFace.faceBom.GetComponent<UISpriteAnimation>().ResetToBeginning();
                        bubbleFace.body.SetActive(true);
                        bubbleFace.normalFaces[0].SetActive(true);
                        bubbleFace.startWink();

                        // The success flag is restored from its cache, and delayBuffNormal puts
                        // the buff back to "normal" 4 s later.
                        GameData.isSuccessLevel = GameData.cacheSuccessLevel;
                        BuffData.currentBuff = "invincible";
                        Invoke("delayBuffNormal", 4);
                    }

                    // Without a registered GamePlay panel nothing is scheduled, but the flag stays
                    // set, so the next notice takes the restart path below.
                    if (UILayer.dicPanels.ContainsKey("GamePlay"))
                    {
                        resetTween();
                        Invoke("delayBubbleFont", 0.5f);
                    }
                } else
                {
                    CancelInvoke("delayBubbleFont");
                    CancelInvoke("gameGo");
                    resetTween();
                    Invoke("delayBubbleFont", 0.5f);
                }
                
                break;
        }
    }

    public IList<string> noticeList()
    {
        return list;
    }

    bool beginBubblego = false;
    void OnApplicationFocus(bool isFocus)
    {
        // Losing focus mid-countdown removes the NoClick panel, clears the flag and cancels both
        // steps, so gameGo does not unpause. This applies only while GamePlay is registered.
        if (!isFocus && beginBubblego)
        {
            if (UILayer.dicPanels.ContainsKey("GamePlay"))
            {
                UILayer.removePanel("NoClick");
                beginBubblego = false;
                CancelInvoke("delayBubbleFont");
                CancelInvoke("gameGo");
            }
        }
    }
}
