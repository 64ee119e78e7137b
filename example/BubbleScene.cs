// The bubble game's scene: only the objects its scripts look up.
using UnityEngine;

public static class BubbleScene
{
    public static void Build(string server)
    {
        // The panels are parented to the main camera; GameMain finds the music under it.
        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        GameObject music = new GameObject("Music");
        music.transform.parent = cam.transform;
        music.AddComponent<AudioSource>();

        GameObject system = new GameObject("SystemCompoment");
        Child(system, "CountDownCtrl").AddComponent<CountDown>();
        Child(system, "Weibo").AddComponent<Weibo>();
        Child(system, "FingerGestures").AddComponent<FingerGestures>();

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
