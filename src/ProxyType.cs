/*
 * Names of the PureMVC proxies, as four distinct string constants.
 */
using UnityEngine;

/*
 * PureMVC的Proxy名称
 */
public class ProxyType  
{
    public const string GAMEDATA_PROXY = "gamedata_proxy";
    public const string USER_PROXY = "user_proxy";
    public const string USERITEMS_PROXY = "useritems_proxy";
    public const string NOTICE_PROXY = "notice_proxy";
}
