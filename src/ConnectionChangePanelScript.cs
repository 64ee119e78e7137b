/*
 * Closes the connection-change panel on confirm; skip first sends the skip_openbox notification
 * and then closes it.
 */
using UnityEngine;

public class ConnectionChangePanelScript : MonoBehaviour
{
    private void confirm()
    {
        UILayer.removePanel("ConnectionChangePanel"); //关闭页面
    }

    private void skip()
    {
        MainFacade.instance.SendNotification("skip_openbox");  //跳过开箱
        UILayer.removePanel("ConnectionChangePanel"); //关闭页面
    }
}
