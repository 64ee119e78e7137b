/*
 * Opens the link URL on Start. When the application then loses focus, it sends CONNECTION_PANEL
 * with false through MainFacade and destroys its own GameObject.
 */
using UnityEngine;

public class LinkCommunityScript : MonoBehaviour
{
    private string link = "";
    void Start()
    {
        Application.OpenURL(link);
    }

    private void closeLoading()
    {
        MainFacade.instance.SendNotification(NoticeType.CONNECTION_PANEL, false);
        Destroy(gameObject);
    }

    void OnApplicationFocus(bool isFocus)
    {
        if (!isFocus)
        {
            MainFacade.instance.SendNotification(NoticeType.CONNECTION_PANEL, false);
            Destroy(gameObject);
        }
    }
}
