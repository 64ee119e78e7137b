/*
 * Builds the list of diamond wares when the panel wakes, and answers two notifications. In
 * GOOGLEPLAY mode callBackWares first asks GooglePlaySDK for the store prices of all ware ids and
 * shows those; otherwise it shows each ware's own price field. Each ware is cloned from wareClone
 * into wareGrid, filled with its price, gift and amount, and kept in wareObjDic by id. The control
 * buttons appear half a second after the grid is laid out, and close tells the facade to hide the
 * panel.
 */
using System.Collections.Generic;
using System.Text;
using PureMVC.Interfaces;
using UnityEngine;
using SimpleJSON;

public class BuyStrengthPanelScript : MonoBehaviour,IPanel
{
    public delegate void PaySuccess(string id);
    public delegate void PayFaild(string id,string message);
    public const string PRODUCT_ID = "YOUR_PRODUCT_ID";
    public const string STRENGTH_ID = "strength";

    public GameObject btnCtrl;
    public GameObject wareClone;
    public GameObject wareGrid;
    BoxCollider bc;

    public UISprite adv;

    /// <summary>
    /// Notification names this panel answers, filled in Awake and returned by noticeList.
    /// </summary>
    private IList<string> list = new List<string>();
    /// <summary>
    /// Row component per ware id; Add throws if two wares share an id.
    /// </summary>
    Dictionary<string, WareObj> wareObjDic = new Dictionary<string, WareObj>();

    private void Awake()
    {
        list.Add("reset_buy_button");
        list.Add("set_skus");
        new MediatorCreate(this);

        callBackWares();
    }

    void callBackWares()
    {
        Dictionary<string, string> priceDic = new Dictionary<string, string>();
        if (GameData.playMode.Equals("GOOGLEPLAY"))
        {
            // Ids are joined with commas, e.g. wares a, b, c give "a,b,c"; the reply is read as a
            // JSON array of objects with productId and price fields.
            StringBuilder goodsIds = new StringBuilder();
            for (int i = 0; i < LevelArrayJson.diamondWareList.Count; i++)
            {
                goodsIds.Append(LevelArrayJson.diamondWareList[i].ware_id);
                if (i != LevelArrayJson.diamondWareList.Count - 1)
                {
                    goodsIds.Append(",");
                }
            }
            JSONArray jsonArray = JSON.Parse(GooglePlaySDK.getInstance().getPrice(goodsIds.ToString())).AsArray;
            for (int i = 0; i < jsonArray.Count; i++)
            {
                priceDic.Add(jsonArray[i]["productId"].Value, jsonArray[i]["price"].Value);
            }
        }
        for (int i = 0; i < LevelArrayJson.diamondWareList.Count; i++)
        {
            DiamondWare ware = LevelArrayJson.diamondWareList[i];
            GameObject wareItem = NGUITools.AddChild(wareGrid, wareClone);
            WareObj wareObj = wareItem.GetComponent<WareObj>();
            wareObj.goodsId = ware.ware_id;
            if (GameData.playMode.Equals("GOOGLEPLAY"))
            {
                // Every ware id must be in the SDK reply, since the dictionary indexer throws on a
                // missing key.
                wareObj.warePrice.text = priceDic[wareObj.goodsId];
            }
            else
            {
                wareObj.warePrice.text = ware.price.ToString();
            }
            int give_num = ware.give_num;
            // Without a gift the gift badge is hidden and the amount label moves to x = 10,
            // keeping its y.
            if (give_num == 0)
            {
                wareObj.giftObj.SetActive(false);
                wareObj.wareInfo.transform.localPosition = new Vector2(10, wareObj.wareInfo.transform.localPosition.y);
            }
            else
            {
                wareObj.wareGift.text = give_num.ToString();
            }
            wareObj.itemBox.spriteName = SymbolNameConstans.wareBoxs[i];
            wareObj.itemBox.MakePixelPerfect();
            wareObj.wareInfo.text = ware.get_num.ToString();
            wareItem.SetActive(true);
            wareObjDic.Add(ware.ware_id, wareObj);
        }

        // repositionNow only flags UIGrid to lay out on its next update; btnAppear shows the
        // buttons 0.5 seconds later.
        wareGrid.GetComponent<UIGrid>().repositionNow = true;
        Invoke("btnAppear", 0.5f);
    }

    void btnAppear()
    {
        btnCtrl.SetActive(true);
    }


    #region ui..............
    private void close(){
        
		MainFacade.instance.SendNotification ("buy_strength",false);
	}
    #endregion

    #region notice.....
    public void receiveNotice (INotification notification){
		string name = notification.Name;
        if (name == "reset_buy_button") {

        }else if (name == "set_skus") {
            // The body must be a List<string> with at least one entry; the cast or param[0] throws
            // otherwise.
            List<string> param = (List<string>)notification.Body;
            NGUIDebug.Log(param[0]);
        }
	}

	public IList<string> noticeList ()
    {
		return list;
	}
    #endregion
}
