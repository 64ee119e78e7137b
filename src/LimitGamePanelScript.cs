/*
 * Shows the player's score and the endless-mode strength cost. It starts an endless game by
 * setting gameModelLimit and requesting that strength through use_strength; close hides the
 * blackboard and removes the panel.
 */
using UnityEngine;

public class LimitGamePanelScript : MonoBehaviour
{
    public UILabel scores;
    public UILabel strengthPoint;
    private User user;
    void Start()
    {
        user = ((MainData)(MainFacade.instance.RetrieveProxy("gamedata_proxy"))).user;
        scores.text = user.scores.ToString();
        strengthPoint.text = GameData.endless_str.ToString();
    }

    void startGame()
    {
        GameData.gameModelLimit = true;
        MainFacade.instance.SendNotification("use_strength", GameData.endless_str);
    }

    void close()
    {
        UILayer.dicPanels["BlackBoard"].SetActive(false);
        UILayer.removePanel("LimitGamePanel");
    }
}
