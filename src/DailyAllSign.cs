/*
 * Plain data holder: three public string fields and no behavior.
 */
using UnityEngine;

/// <summary>
/// 每日总奖励的信息实体类
/// </summary>
public class DailyAllSign
{
    public string rewardStyle;

    public string rewardNum;

    public string typeId;

}
