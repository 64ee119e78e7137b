using PureMVC.Patterns;

/// <summary>
/// Proxy name that NoticePanelScript looks up ("NoticeModel_PROXY"). It holds nothing: the notice
/// panel shows its own texts.
/// </summary>
public class NoticeModel : Proxy
{
    public NoticeModel() : base("NoticeModel_PROXY")
    {
    }
}
