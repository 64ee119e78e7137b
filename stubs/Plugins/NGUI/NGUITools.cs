// Replacement for NGUI's NGUITools, NGUIMath and NGUIDebug helpers (this is not NGUI): only the
// helpers the games' scripts call.
using System;
using UnityEngine;

public static class NGUITools
{
    static AudioSource mSource;

    /// <summary>Copies prefab under parent, at the parent's origin with no rotation and unit scale.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        if (prefab == null) return null;
        GameObject go = UnityEngine.Object.Instantiate(prefab);
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    public static bool GetActive(GameObject go)
    {
        return go != null && go.activeInHierarchy;
    }

    /// <summary>Plays a clip on the shared UI sound source (on the main camera when there is one).</summary>
    public static AudioSource PlaySound(AudioClip clip)
    {
        return PlaySound(clip, 1f);
    }

    public static AudioSource PlaySound(AudioClip clip, float volume)
    {
        AudioSource source = Source();
        if (clip != null && volume > 0.01f)
        {
            source.clip = clip;
            source.volume = volume;
            source.Play();
        }
        return source;
    }

    static AudioSource Source()
    {
        if (mSource != null) return mSource;
        Camera cam = Camera.main;
        GameObject host = cam != null ? cam.gameObject : null;
        if (host == null)
        {
            host = new GameObject("NGUISound");
            UnityEngine.Object.DontDestroyOnLoad(host);
        }
        mSource = host.GetComponent<AudioSource>();
        if (mSource == null) mSource = host.AddComponent<AudioSource>();
        return mSource;
    }
}

public static class NGUIMath
{
    /// <summary>An angle in degrees brought into -180..180.</summary>
    public static float WrapAngle(float angle)
    {
        while (angle > 180f) angle -= 360f;
        while (angle < -180f) angle += 360f;
        return angle;
    }

    /// <summary>Fraction of the way to go covered in dt seconds by a spring of this strength.</summary>
    static float SpringFactor(float strength, float dt)
    {
        if (dt > 1f) dt = 1f;
        if (dt <= 0f) return 0f;
        return 1f - (float)Math.Exp(-strength * dt);
    }

    public static float SpringLerp(float from, float to, float strength, float deltaTime)
    {
        return from + (to - from) * SpringFactor(strength, deltaTime);
    }

    public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
    {
        return from + (to - from) * SpringFactor(strength, deltaTime);
    }
}

/// <summary>NGUI's on-screen debug log; here it goes to the engine log.</summary>
public static class NGUIDebug
{
    public static void Log(params object[] objs)
    {
        var sb = new System.Text.StringBuilder();
        if (objs != null)
            for (int i = 0; i < objs.Length; i++)
            {
                if (i > 0) sb.Append(", ");
                sb.Append(objs[i] == null ? "null" : objs[i].ToString());
            }
        Debug.Log(sb.ToString());
    }
}
