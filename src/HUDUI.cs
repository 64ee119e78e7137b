/*
 * Shows one overlay at a time, chosen through ToggleVisible: a spinning waiting indicator, a
 * success or fail banner, or an alert box. While the overlay is active the event system is
 * switched off, except for alerts, and OnDisable turns it back on. Alerts requested while an alert
 * is already up are queued and shown one by one each time AlertOKAction is pressed.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HUDUI : MonoBehaviour
{
    private HUDCategory category;
    [Header("进度")]
    public GameObject progressObj;
    [Header("事件")]
    public GameObject eventsystem;
    [Header("waiting")]
    public GameObject waitingObj;
    [Header("成功")]
    public GameObject successObj;
    [Header("失败")]
    public GameObject failObj;
    [Header("提示框")]
    public GameObject alertObj;
    public GameObject alertContentObj;
    public float rotateSpeed = 200f;
    private RectTransform rectComponent;

    private List<string> alertContents = new List<string>();
    // Start is called before the first frame update
    void Start()
    {
        rectComponent = progressObj.GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        // Spins the progress image about the z axis at rotateSpeed degrees per second, 200 by
        // default.
        rectComponent.Rotate(0f, 0f, rotateSpeed * Time.deltaTime);
    }

    private void OnEnable()
    {
        // ToggleVisible stores the category before it activates the object; alerts keep input so
        // the OK button works.
        if (category != HUDCategory.HUDCategoryAlert)
        {
            eventsystem.SetActive(false);
        }
        
    }
    private void OnDisable()
    {
        eventsystem.SetActive(true);
    }

    public void ToggleVisible(bool show, HUDCategory category, string content = "")
    {
        // Any show request made while an alert is on screen, whatever its category, is queued as
        // alert text instead of replacing the alert.
        if ((this.category == HUDCategory.HUDCategoryAlert && gameObject.activeInHierarchy) & show)
        {
            alertContents.Add(content);
            return;
        }
        this.category = category;
        // Activating or deactivating here runs OnEnable or OnDisable, which switch the event
        // system.
        gameObject.SetActive(show);
        waitingObj.SetActive(false);
        successObj.SetActive(false);
        failObj.SetActive(false);
        alertObj.SetActive(false);
        if (show)
        {
            if (category == HUDCategory.HUDCategoryWaiting)
            {
                waitingObj.SetActive(true);
            }
            else if (category == HUDCategory.HUDCategorySuccess)
            {
                successObj.SetActive(true);
                // Success and fail banners hide the whole overlay after 1.2 seconds.
                StartCoroutine(ExecuteAfterTime(1.2f));
            }
            else if (category == HUDCategory.HUDCategoryFail)
            {
                failObj.SetActive(true);
                StartCoroutine(ExecuteAfterTime(1.2f));
            }
            else if (category == HUDCategory.HUDCategoryAlert)
            {
                alertContentObj.GetComponent<Text>().text = content;
                // Shown over an overlay that is already up, OnEnable does not run again.
                eventsystem.SetActive(true);
                alertObj.SetActive(true);
                BoomObj(alertObj);
            }
        }
    }

    /// <summary> 
    /// 执行 
    /// </summary> 
    IEnumerator ExecuteAfterTime(float time)
    {
        yield return new WaitForSeconds(time);
        gameObject.SetActive(false);

    }

    void BoomObj(GameObject obj)
    {
        // Pops the alert: scale to 1.2 in 0.2 s, back to 0.95 in 0.1 s, then settle at 1 in 0.1 s.
        Sequence sequence = DOTween.Sequence();
        sequence.Append(obj.transform.DOScale(1.2f, 0.2f));
        sequence.Append(obj.transform.DOScale(0.95f, 0.1f));
        sequence.Append(obj.transform.DOScale(1, 0.1f));
    }

    public void AlertOKAction()
    {
        // Queued texts appear in the order they arrived. The overlay closes only once the queue is
        // empty.
        if (alertContents.Count > 0)
        {
            alertContentObj.GetComponent<Text>().text = alertContents[0];
            BoomObj(alertObj);
            alertContents.RemoveAt(0);
        }
        else
        {
            ToggleVisible(false, HUDCategory.HUDCategoryAlert);
        }
    }
}
