/*
 * Holds game-wide tuning defaults as public static fields that any code can read or overwrite at
 * run time; none is readonly, so a change made by one caller is seen by every other.
 */
using UnityEngine;

public static class GameConfig
{
    public static int arenaActiveLevel = 11;
    public static int arenaTime = 60;
    public static float aiRevive = 0.5f;
    public static int readyingTime = 3;
    public static int revivingTime = 4;

    public static int carModelCount = 12;
    public static int seasonCopCarModel = 110;
    public static int seasonMobsterCarModel = 6;
    public static int seasonScenesIndex = 10;
    public static int seasonTime = 10;
    public static int seasonScaleSize = 3;
    public static int seasonDayGames = 3;
    public static int seasonWinScore = 100;
    public static int seasonWinMoney = 100;
    public static int seasonLostScore = 30;
    public static int seasonLostMoney = 30;
}
