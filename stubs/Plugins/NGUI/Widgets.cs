// Replacement for NGUI's widgets and panels (this is not NGUI): UIRect, UIWidget, UILabel,
// UISprite, UITexture, UIPanel, UIDrawCall.Clipping, UIAnchor, and the art holders UIAtlas and
// UIFont. Nothing is drawn: each widget keeps the values the games' scripts set and read, and
// shows them to the text player through UnityEngine.IShown.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>Anything with an alpha: widgets and panels.</summary>
public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

/// <summary>A drawn rectangle: colour (with alpha), depth and size.</summary>
public class UIWidget : UIRect
{
    public Color color = new Color(1f, 1f, 1f, 1f);
    public int depth;
    public int width = 100;
    public int height = 100;

    /// <summary>The object set by SetAnchor (layout is not computed).</summary>
    [System.NonSerialized] public GameObject anchorTarget;

    public override float alpha
    {
        get { return color.a; }
        set { Color c = color; c.a = value; color = c; }
    }

    /// <summary>Sizes the widget to its art; there is no art here, so nothing changes.</summary>
    public virtual void MakePixelPerfect() { }

    public void SetAnchor(GameObject go) { anchorTarget = go; }

    /// <summary>The alpha seen on screen: own alpha times the alpha of the panels above.</summary>
    public float finalAlpha
    {
        get
        {
            float a = alpha;
            for (Transform t = transform; t != null; t = t.parent)
            {
                UIPanel p = t.GetComponent<UIPanel>();
                if (p != null && p.enabled) a *= p.alpha;
            }
            return a;
        }
    }

    /// <summary>Whether a person would see it (enabled and not fully transparent).</summary>
    protected bool Visible { get { return enabled && finalAlpha > 0.001f; } }
}

public class UILabel : UIWidget, IShown
{
    [SerializeField] string mText = "";
    public UIFont bitmapFont;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    public string Shown()
    {
        if (!Visible || mText.Length == 0) return null;
        return "\"" + mText + "\"";
    }
}

public class UISprite : UIWidget, IShown
{
    public UIAtlas atlas;
    public string spriteName = "";

    /// <summary>The sprite resolves in its atlas. A blank atlas (no sprite list) takes any name.</summary>
    public bool isValid
    {
        get
        {
            if (atlas == null || string.IsNullOrEmpty(spriteName)) return false;
            if (atlas.spriteList == null || atlas.spriteList.Count == 0) return true;
            return atlas.GetSprite(spriteName) != null;
        }
    }

    public string Shown()
    {
        if (!Visible || string.IsNullOrEmpty(spriteName)) return null;
        return "sprite:" + spriteName;
    }
}

public class UITexture : UIWidget, IShown
{
    public Texture mainTexture;

    public string Shown()
    {
        if (!Visible) return null;
        return "texture";
    }
}

public static class UIDrawCall
{
    public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }
}

/// <summary>A group of widgets: alpha, depth and clipping.</summary>
public class UIPanel : UIRect
{
    [SerializeField] float mAlpha = 1f;
    public int depth;
    public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
    public Vector2 clipOffset;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = value < 0f ? 0f : (value > 1f ? 1f : value); }
    }
}

/// <summary>Keeps an object at a side of a container; layout is not computed here.</summary>
public class UIAnchor : MonoBehaviour
{
    public GameObject container;
}

/// <summary>One named sprite of an atlas.</summary>
[System.Serializable]
public class UISpriteData
{
    public string name = "";
}

/// <summary>An atlas holder on an art prefab. The art is not shipped, so it is usually blank.</summary>
public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public UISpriteData GetSprite(string name)
    {
        if (spriteList == null || string.IsNullOrEmpty(name)) return null;
        foreach (UISpriteData s in spriteList) if (s != null && s.name == name) return s;
        return null;
    }

    /// <summary>Names of the atlas sprites, sorted.</summary>
    public List<string> GetListOfSprites()
    {
        var list = new List<string>();
        if (spriteList != null) foreach (UISpriteData s in spriteList) if (s != null) list.Add(s.name);
        list.Sort(System.StringComparer.Ordinal);
        return list;
    }
}

/// <summary>A bitmap font holder on an art prefab; blank.</summary>
public class UIFont : MonoBehaviour
{
}

internal static class NGUIFormat
{
    public static string Num(float v) { return v.ToString("0.##", CultureInfo.InvariantCulture); }
}
