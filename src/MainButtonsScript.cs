/*
 * Drives the main-menu buttons. Awake subscribes to tujian_loaded and tujian_click, hides the
 * turntable button and refreshes each button's new marker from PlayerPrefs. Each handler then
 * posts a single notification to open its panel. When tujian data finishes loading and the tujian
 * panel was not opened from here, the breeding panel opens instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.almetor.core;

public class MainButtonsScript : MonoBehaviour,IPanel
{
    public GameObject turnTableBtn;
    private List<string> list = new List<string>();
    public MapButton[] mainButtons;
    /// <summary>
    /// Set once the tujian button is used; after that, tujian_loaded no longer opens breeding.
    /// </summary>
    private bool linkTujian = false;
    private void Awake()
    {
        list.Add("tujian_loaded");
        list.Add("tujian_click");
        new MediatorCreate(this);
        turnTableBtn.SetActive(false);
        for (int i = 0; i < mainButtons.Length; i++)
        {
            // Each button's marker follows the PlayerPrefs int stored under that button's own
            // label.
            mainButtons[i].changeNew(mainButtons[i]._label);
        }
    }
    // Use this for initialization
    void Start()
    {
        // Only sets the flag; the notice panel opens only through notice or getNotice.
        if (!GameData.isNotice)
        {
            GameData.isNotice = true;
        }
    }

    void getNotice()
    {
        MainFacade.instance.SendNotification("notice_panel", true);
    }
    /// <summary>
    /// 图鉴
    /// </summary>
    public void tujian()
    {
        linkTujian = true;
        // The tujian counter is zeroed before changeNew reads it, so the marker on button 0 turns
        // off.
        PlayerPrefs.SetInt("tujian", 0);
        mainButtons[0].changeNew("tujian");
        MainFacade.instance.SendNotification("tujian_panel",true);
    }
    void shop()
    {
        MainFacade.instance.SendNotification("buy_strength",true);
    }

    void community()
    {
        // The connection panel is added first, and delayCommunity creates the community script 0.5
        // s later.
        UILayer.addPanel("prefabs/ConnectionPanel");
        Invoke("delayCommunity", 0.5f);
    }

    private void delayCommunity()
    {
        MonoBehaviorFactory.getInstance<LinkCommunityScript>();
    }

    void signIn()
    {
        MainFacade.instance.SendNotification("sign_in_panel",true);
    }
    void toFishCode()
    {
        MainFacade.instance.SendNotification("fishescodes_panel",true);
    }

    public void gift()
    {
        MainFacade.instance.SendNotification("shop_panel", new object[] { true, 0 });
    }

    void package()
    {
        MainFacade.instance.SendNotification("prop_panel", new object[] { true });
    }
    /// <summary>
    /// 育苗
    /// </summary>
    public void breed()
    {
        MainFacade.instance.SendNotification("breeding",true);
    }

    public void turnTable()
    {
        MainFacade.instance.SendNotification("turn_table",true);
    }

    void notice()
    {
        getNotice();
    }

    void IPanel.receiveNotice(PureMVC.Interfaces.INotification notification)
    {
        string type = notification.Name;
        switch (type)
        {
            case "tujian_loaded":
                if (!linkTujian)
                {
                    MainFacade.instance.SendNotification("breeding", true);
                }
                break;
            case "tujian_click":
                mainButtons[0].changeNew("tujian");
                break;
        }
    }

    IList<string> IPanel.noticeList()
    {
        return list;
    }
}
