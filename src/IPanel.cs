using System.Collections.Generic;
using PureMVC.Interfaces;

/// <summary>
/// A panel that MediatorCreate registers as a mediator: it names the notifications it listens to and
/// receives them. noticeList is read once, when the mediator is registered, so names added later are
/// not heard until a new MediatorCreate is made for the panel.
/// </summary>
public interface IPanel
{
    /// <summary>
    /// 面板关心的通知名
    /// </summary>
    IList<string> noticeList();

    /// <summary>
    /// 处理面板关心的通知
    /// </summary>
    void receiveNotice(INotification notification);
}
