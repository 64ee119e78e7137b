// The car game's scene: only the objects its scripts look up, with what the inspector would have
// set (prefab references as Resources.Load), built in the order their Awake calls need.
using UnityEngine;

public static class CarScene
{
    /// <summary>Where the servers point when no --server is given: the backend stand-in's default.</summary>
    public const string LocalServer = "http://127.0.0.1:5000/";

    public static void Build(string server)
    {
        // The car game is built for iOS (its native bridge, GameCenter, restoring purchases).
        Application.platform = RuntimePlatform.IPhonePlayer;
        server = server ?? LocalServer;
        AdServer.adUrl = server + "minigame/beetleB";
        GameServer.gameUrl = server + "beetleD/android/game";
        StatServer.url = server + "beetleD/android/log";

        GameObject camera = new GameObject("Main Camera", typeof(Camera));
        camera.tag = "MainCamera";
        GameObject light = new GameObject("Directional Light", typeof(Light));
        GameObject victoryCm = new GameObject("VictoryCamera");
        victoryCm.SetActive(false);
        GameObject eventSystem = new GameObject("EventSystem");

        new GameObject("SaveManager", typeof(SaveManager));
        new GameObject("LocalNotificationManager", typeof(LocalNotificationManager));

        GameObject canvas = Object.Instantiate(Resources.Load<GameObject>("Prefab/UI/Canvas"));
        canvas.name = "Canvas";
        GameObject hud = canvas.transform.Find("HUD").gameObject;
        hud.GetComponent<HUDUI>().eventsystem = eventSystem;

        UIManager ui = new GameObject("UIManager").AddComponent<UIManager>();
        ui.waitingPrefab = Resources.Load<GameObject>("Prefab/UI/Waiting");
        ui.readyingPrefab = Resources.Load<GameObject>("Prefab/UI/Readying");
        ui.victoryPrefab = Resources.Load<GameObject>("Prefab/UI/Victory");
        ui.scorePrefab = Resources.Load<GameObject>("Prefab/UI/Score");
        ui.resultPrefab = Resources.Load<GameObject>("Prefab/UI/Result");
        ui.settingPrefab = Resources.Load<GameObject>("Prefab/UI/Setting");
        ui.seasonScorePrefab = Resources.Load<GameObject>("Prefab/UI/SeasonScore");
        ui.seasonResultPrefab = Resources.Load<GameObject>("Prefab/UI/SeasonResult");
        ui.pickCarObj = canvas.transform.Find("PickCar").gameObject;
        ui.playerEventObj = canvas.transform.Find("PlayerEvent").gameObject;
        ui.hud = hud;

        GameObject manager = new GameObject("GameManager");
        GameManager game = manager.AddComponent<GameManager>();
        manager.AddComponent<PurchaseManager>();
        GameObject level = Resources.Load<GameObject>("Prefab/Game/Level");
        game.levelScenes = new GameObject[15];
        for (int i = 0; i < game.levelScenes.Length; i++) game.levelScenes[i] = level;
        game.aiCarPrefab = Resources.Load<GameObject>("Prefab/Game/AICar");
        game.playerCarPrefab = Resources.Load<GameObject>("Prefab/Game/PlayerCar");
        game.victoryCm = victoryCm;
        game.lightObj = light;
    }
}
