/*
 * String keys that name buff states. Some timed buffs have a float length beside them: invincible
 * and double score 5, chained 0.2 and rush 6.
 */
using UnityEngine;

public class BuffType{

    public const string NORMAL = "normal";
    public const string INVINCIBLE = "invincible";
    public const float INVINCIBLE_TIME = 5;
    public const string CHAINED = "chained";
    public const float CHAINED_TIME = 0.2f;
    /// <summary>
    /// large, into_water and rush_state have no matching time constant in this class.
    /// </summary>
    public const string LARGE = "large";
    public const string DOUBLE_SCORE = "double_score";
    public const float DOUBLE_SCORE_TIME = 5;
    public const string INTO_WATER = "into_water";
    public const string RUSH_STATE = "rush_state";
    public const float RUSH_TIME = 6;

}
