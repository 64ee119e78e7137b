/*
 * Swaps the current screen for the main map after a loading pause, and can open the level panel on
 * top of it. Execute shows the loading screen, keeps the notification body and schedules
 * delayShowAll two seconds later. delayShowAll removes the gameplay, result and map panels, then
 * chooses a branch from a saved player setting. One branch requests the map with callBack, which
 * opens the level panel after one more second if a body was given. The other branch opens the
 * store panel instead.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class ChooseLevelCommand : SimpleCommand
{

    /// <summary>
    /// Set from the notification; when it is not null, the level panel is opened once the map is
    /// built.
    /// </summary>
    private object body;
    private UILayer.CallBack _callBack;
    
    public override void Execute(INotification notification)
    {
        MainFacade.instance.SendNotification("loading_game", true);
        body = notification.Body;
        com.almetor.core.DelayInvoke.call(delayShowAll, 2f, "delayShowAll");

        _callBack = callBack;
    }

    private void delayShowAll()
    {
        UILayer.removePanel("GamePlay");
        UILayer.removePanel("Settlement");
        UILayer.removePanel("InGameStatis");
        UILayer.dicPanels["SetPanel"].SetActive(false);
        
        if(!UILayer.dicPanels.ContainsKey("RankList"))
        {
            UILayer.dicPanels["BlackBoard"].SetActive(false);
        }
        
        UILayer.removePanel("LevelGamePanel");
        UILayer.removePanel("InGameUI");
        UILayer.removePanel("PassLevel");
        UILayer.removePanel("TujianPanel");
        UILayer.removePanel("ChooseProp");
        
        UILayer.removePanel("MainMap");
        UILayer.dicPanels["BlackBoard"].SetActive(false);
        UILayer.removePanel("BlackBoardRank");

        UILayer.removePanel("Strength");
        UILayer.removePanel("Pearls");
        UILayer.removePanel("MainButtons");
        InGameUIScript.isInGamePlay = false;

        // A missing key reads as 0, so only a stored 1 rebuilds the map and restarts the menu
        // music; any other value opens the store panel.
        if (UnityEngine.PlayerPrefs.GetInt("isNewPlayer") == 1)
        {

            GameMain.musicClip.Stop();

            com.almetor.core.DelayInvoke.call(playerMusic, 0.5f, "music");
            GameData.isNewPlayer = false;

            // The map receives a true flag and callBack, which it calls with the created map
            // object.
            object[] arr = { true, _callBack };
            MainFacade.instance.SendNotification("main_map", arr);
        }
        else
        {
            GameData.isNewPlayer = true;
            MainFacade.instance.SendNotification("store_panel", true);
        }
    }

    private void callBack(UnityEngine.GameObject go)
    {
        MainMapScript mainMapScript = UILayer.dicPanels["MainMap"].GetComponent<MainMapScript>();
        
        // Any non-null body counts as a request for the level panel, whatever its value.
        if (body != null)
        {
            com.almetor.core.DelayInvoke.call(delayShowPanel, 1, "LevelGamePanel");
        }
        else if(!GameData.gameModelLimit)
        {
            // The plain map is a screen, where the back key may open the Quit panel.
            GameMain.isUseReturnBtn = true;
        }
    }

    private void delayShowPanel()
    {
        // Clears the input blocker and the loading screen before the level panel and blackboard
        // are shown.
        UILayer.removePanel("NoClick");

        GameMain.isUseReturnBtn = true;
        MainFacade.instance.SendNotification("loading_game", false);
        UILayer.addPanel("prefabs/LevelGamePanel");
        UILayer.dicPanels["BlackBoard"].SetActive(true);
    }

    void playerMusic()
    {
        GameMain.musicClip.clip = UnityEngine.Resources.Load("sounds/musicMenu", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip;

        GameMain.musicClip.Play();
    }
}
