/*
 * Global buff state shared through static fields. refreshBuff resets only buffTime and leaves HP,
 * currentBuff and the flags as they are.
 */
using UnityEngine;

public class BuffData
{
    public static int HP = 1;
    public static float buffTime = 0f;
    /// <summary>
    /// Evaluated once, when BuffData's statics initialize, so later changes to
    /// InGameStatisScript.moveDistance don't alter it; e.g. a moveDistance of 10 gives 6 + 5 = 11.
    /// </summary>
    public static float bossTime = 6f + InGameStatisScript.moveDistance * 0.5f;

    public static string currentBuff = "normal";
    public static bool isDoubleScore = false;
    public static bool isLucky =false;
    public static bool isLow = false;

    public static void refreshBuff()
    {
        BuffData.buffTime = 0;
    }
}
