/*
 * Shows a prop's localized name and description and drives the use-prop flow through
 * notifications. init must run first, because it registers tujian_loaded and creates the mediator.
 * useProp opens the tujian panel. When tujian_loaded arrives, breeding is sent, and half a second
 * later the chosen item is sent and both panels close.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;

public class PropInfoScript : MonoBehaviour, IPanel
{
    public PropComponent propc;

    public string style;

    private IList<string> list = new List<string>();

    public void init()			//初始化信息页
    {
        list.Add("tujian_loaded");
        new MediatorCreate(this);
        // The I18N text must hold the name and description separated by '#'. Without a '#',
        // reading texts[1] throws.
        string[] texts = I18N.text(style).Split('#');
        this.propc.name.text = texts[0];
        this.propc.desc.text = texts[1];
        this.propc.item.spriteName = style;
    }

    private void close()
    {
        object[] body = new object[]
        {
            false
        };
        MainFacade.instance.SendNotification("prop_info", body);
    }

    private void useProp()
    {
        MainFacade.instance.SendNotification("tujian_panel", true); //发送通知给图鉴界面
    }

    private void delayChooseProp()
    {
        MainFacade.instance.SendNotification("choose_prop", EncapsulateUserItems.userItemsDic[this.style]);
        UILayer.removePanel("ChooseProp");
        UILayer.removePanel("PropInfo");
    }

    public void receiveNotice(INotification notification)
    {
        string name = notification.Name;
        if (name == "tujian_loaded")
        {
            MainFacade.instance.SendNotification("breeding", true);
            // Invoke finds delayChooseProp by its name string, so renaming that method breaks this
            // delayed step.
            base.Invoke("delayChooseProp", 0.5f);
        }
    }

    public IList<string> noticeList()
    {
        return this.list;
    }
}
