// Replacement for NGUI's UIGrid and UIScrollView (this is not NGUI). UIGrid lays its children
// out in cells; UIScrollView moves its content (and its panel's clip offset), also on the text
// player's drag ("OnPlayerDrag").
using System.Collections.Generic;
using UnityEngine;

/// <summary>Places the children in cells of cellWidth x cellHeight, maxPerLine a line (0: one line).</summary>
public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public enum Sorting { None, Alphabetic, Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    /// <summary>Inactive children take no cell.</summary>
    public bool hideInactive = true;

    [System.NonSerialized] bool mReposition;

    /// <summary>Setting it to true lays the grid out on the next update.</summary>
    public bool repositionNow
    {
        get { return mReposition; }
        set { if (value) { mReposition = true; enabled = true; } }
    }

    protected virtual void Start()
    {
        Reposition();
    }

    protected virtual void Update()
    {
        if (mReposition) Reposition();
    }

    public List<Transform> GetChildList()
    {
        var list = new List<Transform>();
        Transform t = transform;
        for (int i = 0; i < t.childCount; i++)
        {
            Transform c = t.GetChild(i);
            if (hideInactive && !c.gameObject.activeSelf) continue;
            list.Add(c);
        }
        if (sorting == Sorting.Alphabetic)
            list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        else if (sorting == Sorting.Horizontal)
            list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
        else if (sorting == Sorting.Vertical)
            list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
        return list;
    }

    public void Reposition()
    {
        mReposition = false;
        List<Transform> list = GetChildList();
        int x = 0, y = 0;
        foreach (Transform c in list)
        {
            float z = c.localPosition.z;
            c.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}

/// <summary>Moves its content; the panel on the same object clips it.</summary>
public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted }

    public Movement movement = Movement.Horizontal;

    [System.NonSerialized] bool mHasStart;
    [System.NonSerialized] Vector3 mStartPos;
    [System.NonSerialized] Vector2 mStartClip;

    public UIPanel panel { get { return GetComponent<UIPanel>(); } }

    protected virtual void Awake()
    {
        Remember();
    }

    [System.NonSerialized] int mOwner;

    // The remembered start belongs to one instance; an Instantiate copy remembers its own.
    void Remember()
    {
        if (mHasStart && mOwner == GetInstanceID()) return;
        mOwner = GetInstanceID();
        mHasStart = true;
        mStartPos = transform.localPosition;
        UIPanel p = panel;
        mStartClip = p != null ? p.clipOffset : Vector2.zero;
    }

    /// <summary>Back to where the content started.</summary>
    public void ResetPosition()
    {
        Remember();
        transform.localPosition = mStartPos;
        UIPanel p = panel;
        if (p != null) p.clipOffset = mStartClip;
    }

    /// <summary>Moves the content by a local offset; the clip offset follows the other way.</summary>
    public void MoveRelative(Vector3 relative)
    {
        Remember();
        transform.localPosition = transform.localPosition + relative;
        UIPanel p = panel;
        if (p != null) p.clipOffset = new Vector2(p.clipOffset.x - relative.x, p.clipOffset.y - relative.y);
    }

    /// <summary>Moves the content by an offset given in world units.</summary>
    public void MoveAbsolute(Vector3 absolute)
    {
        Vector3 s = transform.lossyScale;
        MoveRelative(new Vector3(
            s.x != 0f ? absolute.x / s.x : absolute.x,
            s.y != 0f ? absolute.y / s.y : absolute.y,
            s.z != 0f ? absolute.z / s.z : absolute.z));
    }

    /// <summary>The player's drag: moves along the allowed axis.</summary>
    public void OnPlayerDrag(Vector2 delta)
    {
        if (!enabled) return;
        if (movement == Movement.Horizontal) delta.y = 0f;
        else if (movement == Movement.Vertical) delta.x = 0f;
        MoveRelative(new Vector3(delta.x, delta.y, 0f));
    }
}
