/*
 * Plain record of an integer id, integer state and date string.
 */
using UnityEngine;

/// <summary>
/// 每日签到记录的实体类
/// </summary>
public class DailySignRecord
{

    public int id;

    public int state;

    public string sign_date;

}
