using UnityEngine;
/// <summary>
/// 历史结算的礼包实体类
/// </summary>
public class GiftBag {
    /// <summary>
    /// ID
    /// </summary>
    public int id;
    /// <summary>
    ///  礼包名
    /// </summary>
    public string title;
    /// <summary>
    /// 创建时间
    /// </summary>
    public string create_time;
    /// <summary>
    /// 修改时间
    /// </summary>
    public string update_time;
    /// <summary>
    /// 花费
    /// </summary>
    public int price;
    /// <summary>
    /// 图片
    /// </summary>
    public string pic;
    /// <summary>
    /// This is only a flag. Nothing in this class counts purchases or applies discount, which is a
    /// whole number like price.
    /// </summary>
    public bool purchase;//是否限购
    /// <summary>
    /// 折扣
    /// </summary>
    public int discount;
    /// <summary>
    /// 支付类型
    /// </summary>
    public int pay_type;
}
