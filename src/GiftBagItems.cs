using UnityEngine;
///历史结算的礼包物品
///
public class GiftBagItems {
    /// <summary>
    /// ID
    /// </summary>
    public int id;
    /// <summary>
    /// 礼品袋ID
    /// </summary>
    public int gift_id;
    /// <summary>
    /// 道具名字
    /// </summary>
    public string item_name;
    /// <summary>
    /// 道具类型
    /// </summary>
    public int item_type;
    /// <summary>
    /// 道具样式（鱼名）
    /// </summary>
    public string item_style;
    /// <summary>
    /// 道具数量
    /// </summary>
    public int num;
}
