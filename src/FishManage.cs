using UnityEngine;

/// <summary>
/// 关卡管理道具的实体类
/// </summary>
public class FishManage
{
    /// <summary>
    /// （鱼的种类）名
    /// </summary>
    public string name;

    public string fishId;

    public string style;

    public string sex;

    /// <summary>
    /// 进食次数
    /// </summary>
    public int diff;
    /// <summary>
    /// 到来几率
    /// </summary>
    public double chance;

    public string need;

    /// <summary>
    /// levelNo links this entry to a level number. need is kept as raw text, and chance is a
    /// double.
    /// </summary>
    public int levelNo;

    public bool by_breed;

}
