/*
 * Plain record: id, user_id, level state, evaluation, number, item style and count.
 */
using UnityEngine;
/// <summary>
/// 游戏关卡的信息
/// </summary>
public class GameLevels
{


    public int id;

    public string user_id;

    public int level_state;

    public int level_evaluation;

    public int level_no;

    public string item_style;

    public int num;

}
