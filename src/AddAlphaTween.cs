using UnityEngine;

/// <summary>
/// Fades a widget or panel with a TweenAlpha, added when the object has none.
/// </summary>
public class AddAlphaTween
{
    /// <summary>
    /// Sets the alpha to from at once and fades it to to over duration seconds, e.g.
    /// add(go, 3, 0, 1) fades go in over 3 s. A fade still running on go is replaced.
    /// </summary>
    public static void add(GameObject go, float duration, float from, float to)
    {
        TweenAlpha ta = TweenAlpha.Begin(go, duration, to);
        ta.from = from;
        ta.ResetToBeginning();
    }
}
