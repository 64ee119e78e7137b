/// <summary>
/// 一次充值的商品信息, built by WareObj and sent with to_payment.
/// </summary>
public class PayInfo
{
    /// <summary>
    /// 商品ID
    /// </summary>
    public string product_id;

    /// <summary>
    /// 外部商品ID
    /// </summary>
    public string out_goods_id;

    /// <summary>
    /// 购买的钻石数量
    /// </summary>
    public int buyDiamonds;

    /// <summary>
    /// 价格, read from the price label with everything but digits and dots dropped.
    /// </summary>
    public float price;
}
