/*
 * Holds static boss counters and a coming flag that the whole game shares. init() resets them, and
 * bossStars is a fixed constant of 100.
 */
using UnityEngine;

public class BossData {
    public static int boss2ComingNum = 0;
    public static int boss2Num = 4;
    public static bool bossComing = false;
    public static int bossComingNum = 1;
    public static int bossNum = 4;
    public const int bossStars = 100;

    public static void init() {
        BossData.boss2ComingNum = 0;
        BossData.boss2Num = 4;
        BossData.bossComing = false;
        // After init() this counter is 0, whereas before the first init() call its initializer
        // leaves it at 1.
        BossData.bossComingNum = 0;
        BossData.bossNum = 4;
    }
}
