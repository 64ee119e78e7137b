/*
 * Shop entry for one product: buy packs its ids, the diamond count from wareInfo and the price
 * from warePrice into a PayInfo, with getNumberFormat reducing the price text to digits and dots
 * before conversion.
 */
using System;
using System.Text;
using UnityEngine;

public class WareObj : MonoBehaviour
{
    public UILabel warePrice;

    public UILabel wareGift;

    public UILabel wareInfo;

    public UILabel currency;

    public string goodsId;

    public string out_goods_id;

    public GameObject giftObj;

    public UISprite itemBox;

    private void buy(GameObject go)
    {
        if ("MAIN".Equals("MAIN"))
        {
            MainFacade.instance.SendNotification("out_panel", I18N.text(1142, new string[0]));
            return;
        }
        PayInfo payInfo = new PayInfo();
        payInfo.product_id = this.goodsId;
        payInfo.out_goods_id = this.out_goods_id;
        // wareInfo must hold a plain integer, or int.Parse throws.
        payInfo.buyDiamonds = int.Parse(this.wareInfo.text);
        string s = this.warePrice.text;
        s = this.getNumberFormat(s);
        payInfo.price = (float)Convert.ToDouble(s);
        MainFacade.instance.SendNotification("connection_panel", true);
        MainFacade.instance.SendNotification("to_payment", payInfo);
    }

    private string getNumberFormat(string info)
    {
        StringBuilder stringBuilder = new StringBuilder();
        char[] array = info.ToCharArray();
        foreach (char c in array)
        {
            if (c.Equals('.'))
            {
                stringBuilder.Append(c);
            }
            // A character that is not a digit makes int.Parse throw and is dropped by the empty
            // catch; a dot also throws here, so it is appended only once, above. For example
            // "$1,299.00" yields "1299.00".
            try
            {
                int.Parse(c.ToString());
                stringBuilder.Append(c);
            }
            catch
            {
            }
        }
        return stringBuilder.ToString();
    }
}
