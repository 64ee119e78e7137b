/*
 * Shop with two tabs of gift bags: tab 0 lists bags with pay_type 4 (diamonds) and tab 1 those
 * with pay_type 14 (tickets). init must run before anything else. It sets up a pager of 6 per
 * page, splits the bag list by pay type, maps each bag id to its items and shows the current tab.
 * Tab and page handlers move the pager and rebuild the grid after a short delay. Choosing a bag
 * opens the buy panel. buy checks the matching balance, deducts the price, adds the bag's items to
 * the user's items and saves both to PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class ShopPanelScript : MonoBehaviour
{
	public GameObject giftBag;

	public GameObject giftGrid;

	public GameObject giftParent;

	/// <summary>
	/// Gift id to price, and below it to pay type, recorded the first time a bag's row is built;
	/// buy reads both for the selected row.
	/// </summary>
	private Dictionary<int,int> dicGiftBag = new Dictionary<int, int>();

	private Dictionary<int,int> dicGiftPayType = new Dictionary<int, int>();

	private List<GiftBag> itemDiamondWare = new List<GiftBag> ();

	private List<GiftBag> itemShellWare = new List<GiftBag>();

	private MainData mainData;

	private GameObject[] wareGrids = new GameObject[2];

	private User user = null;

	public UISprite adv;

	private PageCtrlScript pageCtrlScript;

	/// <summary>
	/// Gift id to the items inside that bag; a bag with no items gets an empty list.
	/// </summary>
	private Dictionary<int,List<GiftBagItems>> giftBagItemsDic = new Dictionary<int, List<GiftBagItems>>();

	private GameObject currentGrid;

	public GameObject up;

	public GameObject down;

	public int tagType;

	public UIButton[] tagBtns;
	
	public GameObject[] tagSelected;

	private GameObject selectGiftBag;

	/// <summary>
	/// Set when a bag is selected and cleared only by showBuyPanelEnd, so a second selection is
	/// ignored until the buy panel reports it has opened.
	/// </summary>
	private bool clickLock = false;

	public BuyPanelObj buyPanelObj;

	public void init()
	{
		MainFacade.instance.SendNotification("consume",tagType);

		pageCtrlScript = com.almetor.core.MonoBehaviorFactory.getInstance<PageCtrlScript>(this.gameObject); 

		pageCtrlScript.onePageCount = 6;

		mainData = (MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy");

		user = mainData.user;

		// Every bag gets an item list, whatever its pay type. A repeated bag id makes
		// Dictionary.Add throw ArgumentException.
		for (int i = 0; i < LevelArrayJson.giftBagList.Count; i++)
		{
			GiftBag gb = LevelArrayJson.giftBagList[i];

			if (gb.pay_type == 4)
			{
				itemDiamondWare.Add (gb);
			}else if (gb.pay_type == 14)
			{
				itemShellWare.Add (gb);
			}

			List<GiftBagItems> giftBagItemsList = new List<GiftBagItems>();

			for (int j = 0; j < LevelArrayJson.giftBagItemsList.Count; j++)
			{
				GiftBagItems giftBagItems = LevelArrayJson.giftBagItemsList[j];
				if (giftBagItems.gift_id == gb.id)
				{
					giftBagItemsList.Add(giftBagItems);
				}
			}

			giftBagItemsDic.Add(gb.id, giftBagItemsList);
		}

		callBackGift ();

		GameObject effect = Resources.Load("effects/changjingguang",typeof(GameObject)) as GameObject;
		NGUITools.AddChild(this.gameObject, effect);

	}

	private void callBackGift()
	{
		tagState ();
		
		delayShow ();
	}

	/// <summary>
	/// The first matching case wins: when currentPage equals pageCount only "up" shows, even if
	/// both are 0. With a pageCount of 0 the arrows are left as they were. Example: pageCount 2 and
	/// currentPage 1 show both arrows.
	/// </summary>
	private void pageTurnState()
	{
		if (pageCtrlScript.pageCount > 0)
		{
			if (pageCtrlScript.currentPage == pageCtrlScript.pageCount)
			{
				up.SetActive(true);
				down.SetActive(false);
			}else if (pageCtrlScript.currentPage == 0)
			{
				up.SetActive(false);
				down.SetActive(true);
			}else{
				up.SetActive(true);
				down.SetActive(true);
			}
		}
	}

	/// <summary>
	/// All tab buttons are re-enabled, then the chosen tab's button is disabled so it cannot be
	/// clicked again. The page count is recomputed from that tab's list. Only tab values 0 and 1
	/// are handled.
	/// </summary>
	private void tagState()
	{
		foreach (UIButton btn in tagBtns)
		{
			btn.isEnabled = true;
		}
		// Each tab opens at its first page.
		pageCtrlScript.currentPage = 0;

		if (tagType == 0)
		{
			tagSelected[0].SetActive(true);
		
			tagSelected[1].SetActive(false);

			tagBtns[0].isEnabled = false;

			pageCtrlScript.getPageCount(itemDiamondWare.Count);
		}else if (tagType == 1)
		{
			tagSelected[0].SetActive(false);
			
			tagSelected[1].SetActive(true);
			
			tagBtns[1].isEnabled = false;

			pageCtrlScript.getPageCount(itemShellWare.Count);
		}

		MainFacade.instance.SendNotification("consume",tagType);
	}

	private void delayShow()
	{
		if (currentGrid != null)
		{
			Destroy(currentGrid);
		}
		// The 0.2-second delay lets the destroyed grid go away before the new one is built under
		// the same parent. A click within it replaces the pending build, so one grid is built.
		CancelInvoke("getItems");
		Invoke("getItems",0.2f);
	}

	/// <summary>
	/// tagType must be 0 or 1; any other value leaves itemList null.
	/// </summary>
	private void getItems()
	{
		pageTurnState ();
		
		List<GiftBag> itemList = null;

		if (tagType == 0)
		{
			itemList = itemDiamondWare;
		}else if (tagType == 1)
		{
			itemList = itemShellWare;
		}
		
		currentGrid = getItems (itemList);
	}

	private GameObject getItems(List<GiftBag> itemList)
	{		
		GameObject grid = NGUITools.AddChild(giftParent,giftGrid);
		grid.transform.localPosition = giftGrid.transform.localPosition;
		// The pager supplies how many rows the current page has and which list index each row
		// shows.
		for (int j = 0; j < pageCtrlScript.getLength(itemList.Count); j++)
		{
			int index = pageCtrlScript.getIndex(j);
			
			int id = itemList[index].id;
				
			// Bags with id 1 are never shown as a row.
			if (id != 1)
			{
				GameObject bundleObj = NGUITools.AddChild(grid,giftBag);
				GiftBagObj gbo = bundleObj.GetComponent<GiftBagObj>();

				int purchase = itemList[index].purchase ? 1 : 0;
				int discount = itemList[index].discount;

				int pay_type = itemList[index].pay_type;

				if (pay_type == 4)
				{
					gbo.currencySprite.spriteName = "diamonds";
				}
				else if (pay_type == 14)
				{
					gbo.currencySprite.spriteName = "tickets";
				}

				gbo.giftId = id;

				int fee = itemList[index].price;

				// A discount under 10 shows the undiscounted price as fee / discount * 10, using
				// integer division first. Example: fee 80 with discount 8 gives 10 * 10 = 100,
				// while fee 75 gives 9 * 10 = 90. A discount of 0 throws DivideByZeroException.
				if (discount < 10)
				{
					gbo.discountObj.SetActive(true);
					gbo.discount.text = (fee / discount * 10)+"";
				}

				gbo.title.text = I18N.text("gift_bag_"+id);

				gbo.price.text = fee+"";

				// Only the first price seen for an id is kept; later rebuilds do not overwrite it.
				if (!dicGiftBag.ContainsKey(id))
				{
					dicGiftBag.Add(id, fee);
					dicGiftPayType.Add(id,pay_type);
				}

				gbo.giftBagSprite.spriteName = itemList[index].pic;
				gbo.giftBagSprite.MakePixelPerfect();
				// The scale is set after MakePixelPerfect, so the sprite shows at 40% of its
				// native size.
				gbo.giftBagSprite.transform.localScale = new Vector2 (0.4f, 0.4f);

				List<GiftBagItems> gbiList = giftBagItemsDic[id];
				
				for (int k = 0; k < gbiList.Count; k++)
				{
					GiftBagItems gbi = gbiList[k];

					// A count of 0 adds no suffix, while 3 adds " + 3".
					string countSuffix = gbi.num == 0 ? "" : " + " + gbi.num;

					int item_type = gbi.item_type;

					if (item_type == 1)
					{
						// A fish item goes through item_style to a fish id, then to its entry. The
						// localized name is shown, or "N/A" when I18N returns null.
						int fishId = LevelArrayJson.tujianFishId[gbi.item_style];
						TujianFish tj = LevelArrayJson.allTujian[fishId];
						gbo.giftInfo.text += (I18N.text (tj.style + "_name") == null ? "N/A" : I18N.text(tj.style + "_name")) + countSuffix + "、";
					}else if (item_type == 2)
					{
						// The number after the prefix picks a label, e.g. a style ending in 3 uses
						// rubbishLabels[2]. The label is split on '#' and the first part is kept.
						int waste_id = int.Parse(gbi.item_style.Replace("laji_", ""));
						string[] waste = I18N.text(ViewConstants.rubbishLabels[waste_id - 1]).Split('#');
						gbo.giftInfo.text += waste[0] + countSuffix + "、";
					}else{
						gbo.giftInfo.text += I18N.text("gift_bag_items_" + gbi.id) + countSuffix + "、";
					}


				}

				// Drops the last character, the separator after the final item.
				gbo.giftInfo.text = gbo.giftInfo.text.Substring (0, gbo.giftInfo.text.Length - 1);
				
				bundleObj.SetActive(true);
			}
		}
		
		grid.GetComponent<UIGrid>().repositionNow = true;
		
		grid.SetActive(true);

		return grid;
	}
	
	public void upPage()
	{
		pageCtrlScript.currentPage--;

		delayShow();
	}
	
	public void downPage()
	{
		pageCtrlScript.currentPage++;

		delayShow();
	}

	public void selectWare(GameObject go)
	{
		if (!clickLock)
		{
			clickLock = true;
			selectGiftBag = go;
			GiftBagObj gbo = selectGiftBag.GetComponent<GiftBagObj>();
			gbo.check.SetActive(true);

			buyPanelObj.show(gbo.giftInfo.text, gbo.title.text);
		}
	}

	/// <summary>
	/// Hides the check mark and the buy panel but leaves clickLock as it is.
	/// </summary>
	public void closeSelectWare()
	{
		selectGiftBag.GetComponent<GiftBagObj>().check.SetActive(false);

		buyPanelObj.hidden();
	}

	public void showBuyPanelEnd()
	{
		clickLock = false;
	}

	void buy()
	{
		int gift_id = selectGiftBag.GetComponent<GiftBagObj>().giftId;
		int price = dicGiftBag[gift_id];
		int pay_type = dicGiftPayType[gift_id];

		// The balance is checked in the bag's own currency, e.g. 50 diamonds against a price of 60
		// gives -10, so the shortage message is shown and nothing is bought.
		if ((user.diamonds - price) < 0 && pay_type == 4)
		{
			MainFacade.instance.SendNotification("out_panel", I18N.text(1003));
		}else if ((user.tickets - price) < 0 && pay_type == 14)
		{
			MainFacade.instance.SendNotification("out_panel", I18N.text(1236));
		}else{

			if (pay_type == 4)
			{
				user.diamonds -= price;
			}else if (pay_type == 14)
			{
				user.tickets -= price;
			}

			callBackBuyGift(gift_id);
		}
	}

	/// <summary>
	/// Items are merged by item_style: an owned style gains the bag's count, and a new style gets
	/// an entry whose id is the gift id. Each fish item raises the "tujian" counter by one and
	/// marks that fish as unlocked, including a fish already owned. The user and all items are then
	/// saved to PlayerPrefs.
	/// </summary>
	private void callBackBuyGift(int giftId)
	{
		List<GiftBagItems> bagItems = giftBagItemsDic[giftId];
		for (int i = 0; i < bagItems.Count; i++)
		{
			GiftBagItems gbi = bagItems[i];
			UserItems userItems = null;
			if (mainData.userItemsDic.ContainsKey(gbi.item_style))
			{
				userItems = mainData.userItemsDic[gbi.item_style];
				userItems.num += gbi.num;
			}else{
				userItems = new UserItems();
				userItems.id = giftId;
				userItems.item_style = gbi.item_style;
				userItems.item_type = gbi.item_type;
				userItems.num = gbi.num;
				userItems.user_id = user.user_id;
				mainData.userItemsDic.Add(userItems.item_style,userItems);
			}

			int item_type = userItems.item_type;
			
			if (item_type == 1)
			{
				PlayerPrefs.SetInt("tujian",PlayerPrefs.GetInt("tujian") + 1);
				
				PlayerPrefs.SetInt("fishtujian" + userItems.item_style, 1);
				MainFacade.instance.SendNotification("tujian_click");
			}
		}
		
		MainFacade.instance.SendNotification("consume");
		
		MainFacade.instance.SendNotification ("out_panel", I18N.text(5038));
		
		PlayerPrefs.SetString ("user", JsonMapper.ToJson(user));
		
		PlayerPrefs.SetString ("userItems", JsonMapper.ToJson (mainData.userItemsDic));
	}

	/// <summary>
	/// Switching tabs resets the pager to page 0 before the delayed rebuild.
	/// </summary>
	public void clickDiamondsTag()
	{
		tagType = 0;

		tagState();
		
		delayShow();
	}
	
	public void clickShellTag()
	{
		tagType = 1;
		
		tagState();

		delayShow();
	}

	private void close()
	{
		MainFacade.instance.SendNotification("shop_panel", new object[]{false});
	}
}
