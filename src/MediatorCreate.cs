/*
 * Wraps an IPanel in a PureMVC mediator and registers it on MainFacade under the panel's runtime
 * type name. Any mediator already registered under that name is removed first. Which notifications
 * it wants and how it handles them are both left to the panel, through noticeList and
 * receiveNotice.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Core;

/// <summary>
/// 创建自己的Mediator
/// </summary>
public class MediatorCreate : Mediator, IMediator
{
    /// <summary>
    /// Registration happens inside the constructor, so building a second wrapper for a panel of the
    /// same type evicts the first wrapper.
    /// </summary>
    public MediatorCreate(IPanel panel) : base()
    {
        //将UGUIPanel设置为视图对象
        m_viewComponent = panel;
        //创建mediatorName
        m_mediatorName = panel.GetType().ToString();
        //在注册前先检查是否已经注册过该mediator，若已注册则移除原来的
        if (MainFacade.instance.HasMediator(m_mediatorName))
            MainFacade.instance.RemoveMediator(m_mediatorName);
        //现在我们可以放心的注册Mediator了
        MainFacade.instance.RegisterMediator(this);
    }
    //获取viewComponent感兴趣的通知
    public IList<string> ListNotificationInterests()
    {
        //让UGUIPanel来决定它对什么通知感兴趣
        return ((IPanel)m_viewComponent).noticeList();  
    }
    //当viewComponent感兴趣的通知出现时，才调用这个方法
    public void HandleNotification(INotification notification)
    {
        //让UGUIPanel来处理它感兴趣的通知
        ((IPanel)m_viewComponent).receiveNotice(notification);          
    }
}
