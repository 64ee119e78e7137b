// The bubble game's scene: only the objects its scripts look up.
using UnityEngine;

public static class BubbleScene
{
    public static void Build(string server)
    {
        // The servers: the backend stand-in (CarScene.LocalServer without --server).
        server = server ?? CarScene.LocalServer;
        HttpResponse.JAVA_URL = server;
        Weibo.WRITE_WEIBO_IMG = server + "2/statuses/upload.json";

        // The panels are parented to the main camera; GameMain finds the music under it.
        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        // NGUI's root scale: one stage pixel is 2/1280 of the camera's view (ViewConstants.PIXEL_TO_METER).
        cam.transform.localScale = Vector3.one * ViewConstants.PIXEL_TO_METER;
        GameObject music = new GameObject("Music");
        music.transform.parent = cam.transform;
        music.AddComponent<AudioSource>();

        GameObject system = new GameObject("SystemCompoment");
        Child(system, "CountDownCtrl").AddComponent<CountDown>();
        Weibo weibo = Child(system, "Weibo").AddComponent<Weibo>();
        // The platform hook a device build assigns (the rank list calls it): here it only logs.
        weibo.setTileRank = rank => Debug.Log("weibo rank title " + rank);
        GameObject fg = Child(system, "FingerGestures");
        fg.AddComponent<FingerGestures>();
        // The shared recognizers: the bubble, the ring and the pages take their gestures from these.
        fg.AddComponent<DragRecognizer>();
        fg.AddComponent<SwipeRecognizer>();
        fg.AddComponent<TapRecognizer>();

        new GameObject("FitScreen").AddComponent<FitScreen>();

        // Last: its Awake looks the others up.
        new GameObject("GameMain").AddComponent<GameMain>();
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }
}
