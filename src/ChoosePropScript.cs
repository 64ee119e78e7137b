/*
 * Backpack panel that sorts the player's owned items into fish, rubbish and prop tabs and shows
 * them 25 to a page. The grid is rebuilt on every tab or page change. Awake splits the shared item
 * dictionary into three lists once; after that, initPageType resets paging, getItems rebuilds the
 * grid and initPageBtns updates the tabs. Clicking a cell records it in selectPropCol and sends a
 * detail notification. receiveNotice later updates that same cell when a box is consumed or a fish
 * arrives by code, so it relies on clickProp having run first.
 */
using System;
using System.Collections.Generic;
using LitJson;
using PureMVC.Interfaces;
using UnityEngine;

public class ChoosePropScript : MonoBehaviour, IPanel
{
	public int type;

	/// <summary>
	/// The cell last clicked; choose and both notice handlers read it.
	/// </summary>
	private PropCol selectPropCol;

	private List<UserItems> listProps = new List<UserItems>();

	private List<UserItems> listFishes = new List<UserItems>();

	private List<UserItems> listRubiish = new List<UserItems>();

	public GameObject grid;

	public GameObject itemClone;

	private GameObject tempGrid;

	/// <summary>
	/// Zero-based index of the last page, not the number of pages; it is -1 when the current list
	/// is empty.
	/// </summary>
	private int pageCount;

	private int currentPage;

	public GameObject upArrow;

	public GameObject downArrow;

	/// <summary>
	/// 0 shows fish, 1 rubbish, 2 props; it is also the index of the tab button disabled in
	/// initPageBtns.
	/// </summary>
	private int pageType;

	/// <summary>
	/// Notice names registered for this panel; receiveNotice acts on exactly these two.
	/// </summary>
	private IList<string> list = new List<string>();

	private string chooseItem = "";

	public UIButton[] tagBtns;

	public GameObject[] tagNewFlag;

	public GameObject[] showBtns;

	private PlayerStage playerStage;

	/// <summary>
	/// Cells built per page; getItems always creates this many and fills the surplus with null
	/// items.
	/// </summary>
	private int onePageCount = 25;

	public GameObject _selectTag;

	private MainData mainData;

	private void Awake()
	{
		list.Add("open_box_consume");
		list.Add("get_fish_by_code");
		new MediatorCreate(this);
		mainData = (MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy");
		// Only items with a positive count are kept: type 1 goes to fishes, 2 to rubbish, and 100
		// and 50 both go to props, while any other type is not shown.
		foreach (string key in mainData.userItemsDic.Keys)
		{
			Debug.Log("keys:" + key);
			UserItems userItems = mainData.userItemsDic[key];
			if (userItems.num > 0)
			{
				if (userItems.item_type == 1)
				{
					listFishes.Add(userItems);
				}
				else if (userItems.item_type == 2)
				{
					listRubiish.Add(userItems);
				}
				else if (userItems.item_type == 100)
				{
					listProps.Add(userItems);
				}
				else if (userItems.item_type == 50)
				{
					listProps.Add(userItems);
				}
			}
		}
		// PlayerPrefs.GetInt returns 0 for a missing key, so a tab's new-flag stays visible until
		// its key holds a nonzero value.
		if (PlayerPrefs.GetInt("fish_tag") != 0)
		{
			tagNewFlag[0].SetActive(false);
		}
		if (PlayerPrefs.GetInt("rubbish_tag") != 0)
		{
			tagNewFlag[1].SetActive(false);
		}
		playerStage = ((MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy")).PlayerStage;
		initPageType();
		// initPageBtns has just hidden _selectTag, so it is shown again here to mark the fish tab
		// that opens first.
		_selectTag.SetActive(true);
	}

	private void initPageType()
	{
		// Every tab switch starts again on the first page.
		currentPage = 0;
		switch (pageType)
		{
		case 0:
			showBtns[0].SetActive(true);
			showBtns[1].SetActive(false);
			// Worked example with 25 per page: 30 items gives remainder 5, so pageCount = 30 / 25
			// = 1 (pages 0 and 1). 50 items gives remainder 0, so 50 / 25 - 1 = 1. 0 items gives
			// -1.
			pageCount = ((listFishes.Count % onePageCount != 0) ? (listFishes.Count / onePageCount) : (listFishes.Count / onePageCount - 1));
			break;
		case 1:
			showBtns[0].SetActive(true);
			showBtns[1].SetActive(false);
			pageCount = ((listRubiish.Count % onePageCount != 0) ? (listRubiish.Count / onePageCount) : (listRubiish.Count / onePageCount - 1));
			break;
		case 2:
			showBtns[0].SetActive(false);
			showBtns[1].SetActive(true);
			pageCount = ((listProps.Count % onePageCount != 0) ? (listProps.Count / onePageCount) : (listProps.Count / onePageCount - 1));
			break;
		}
		// Below stage 2 the button in showBtns[0] is disabled.
		if (playerStage.stage < 2)
		{
			showBtns[0].GetComponent<UIButton>().isEnabled = false;
		}
		getItems();
		initPageBtns();
	}

	private void initPageBtns()
	{
		for (int i = 0; i < tagBtns.Length; i++)
		{
			if (i == pageType)
			{
				tagBtns[i].isEnabled = false;
			}
			else
			{
				tagBtns[i].isEnabled = true;
			}
		}
		// Hides the previous tab's marker; the tag handlers assign the new marker to _selectTag
		// only after this runs.
		if (_selectTag != null)
		{
			_selectTag.SetActive(false);
		}
	}

	private void getItems()
	{
		// The arrows stay hidden until invokeShowInfo runs, 0.2 seconds after the new grid is
		// built.
		upArrow.SetActive(false);
		downArrow.SetActive(false);
		// Each rebuild replaces the previous copy, so only one page's cells exist at a time, and
		// the template grid itself is never filled.
		if (tempGrid != null)
		{
			UnityEngine.Object.Destroy(tempGrid);
		}
		// The copy is placed as a sibling of the template at the same local position.
		GameObject gridCopy = NGUITools.AddChild(grid.transform.parent.gameObject, grid);
		gridCopy.transform.localPosition = grid.transform.localPosition;
		tempGrid = gridCopy;
		for (int i = 0; i < onePageCount; i++)
		{
			GameObject cell = NGUITools.AddChild(gridCopy, itemClone);
			cell.transform.localScale = itemClone.transform.localScale;
			// Absolute index into the current list: on page 1, cell 3 maps to 3 + 1 * 25 = 28.
			int itemIndex = i + currentPage * onePageCount;
			// Pads the index to two digits, so index 7 gives the suffix "07" and index 28 gives
			// "28".
			cell.name += ((itemIndex >= 10) ? itemIndex.ToString() : ("0" + itemIndex));
			PropCol propCol = cell.GetComponent<PropCol>();
			UserItems userItem = null;
			if (pageType == 0 && itemIndex < listFishes.Count)
			{
				userItem = listFishes[itemIndex];
			}
			else if (pageType == 1 && itemIndex < listRubiish.Count)
			{
				userItem = listRubiish[itemIndex];
			}
			else if (pageType == 2 && itemIndex < listProps.Count)
			{
				userItem = listProps[itemIndex];
			}
			// Cells beyond the end of the list get a null item and are still passed to setProp
			// with the page type.
			propCol.userItem = userItem;
			propCol.setProp(pageType);
		}
		gridCopy.GetComponent<UIGrid>().repositionNow = true;
		Invoke("invokeShowInfo", 0.2f);
	}

	private void invokeShowInfo()
	{
		// With pageCount 0 or -1 everything fits on one page and both arrows stay hidden;
		// otherwise the first page shows only the down arrow and the last page only the up arrow.
		if (pageCount > 0)
		{
			if (currentPage == 0)
			{
				downArrow.SetActive(true);
				upArrow.SetActive(false);
			}
			else if (currentPage == pageCount)
			{
				downArrow.SetActive(false);
				upArrow.SetActive(true);
			}
			else
			{
				downArrow.SetActive(true);
				upArrow.SetActive(true);
			}
		}
		// The grid copy is activated only after the delay.
		tempGrid.SetActive(true);
	}

	private void getProps(string[] styles)
	{
		for (int i = 0; i < styles.Length; i++)
		{
			if (EncapsulateUserItems.userItemsDic.ContainsKey(styles[i]) && EncapsulateUserItems.userItemsDic[styles[i]].num != 0)
			{
				listProps.Add(EncapsulateUserItems.userItemsDic[styles[i]]);
			}
		}
	}

	public void clickProp(PropCol propCol)
	{
		selectPropCol = propCol;
		// Dispatches on item type: 50 opens the reward box, 100 sends the style to prop_info, and
		// types 1 and 2 are handled below.
		if (propCol.userItem.item_type == 50)
		{
			MainFacade.instance.SendNotification("open_reward_box", true);
		}
		else if (propCol.userItem.item_type == 100)
		{
			object[] body = new object[2]
			{
				true,
				propCol.userItem.item_style
			};
			MainFacade.instance.SendNotification("prop_info", body);
		}
		else if (propCol.userItem.item_type == 1)
		{
			// Fish styles are translated to the id that tujian_info receives through
			// LevelArrayJson.tujianFishId.
			int tujianId = LevelArrayJson.tujianFishId[propCol.userItem.item_style];
			object[] body2 = new object[3]
			{
				true,
				tujianId,
				true
			};
			MainFacade.instance.SendNotification("tujian_info", body2);
			// Viewing a fish resets its per-style PlayerPrefs key to 0; rubbish does the same
			// below under its own prefix.
			PlayerPrefs.SetInt("fishpackage" + propCol.userItem.item_style, 0);
		}
		else if (propCol.userItem.item_type == 2)
		{
			object[] body3 = new object[2]
			{
				true,
				int.Parse(propCol.userItem.item_style.Replace("laji_", ""))
			};
			MainFacade.instance.SendNotification("rubbish_info", body3);
			PlayerPrefs.SetInt("rubbish" + propCol.userItem.item_style, 0);
		}
		// The cell's new-flag is hidden on click, whatever the item type.
		if (propCol.newFlag.activeSelf)
		{
			propCol.newFlag.SetActive(false);
		}
	}

	public void fishTag(GameObject selectTag)
	{
		selectTag.SetActive(true);
		// Order matters: the new marker is shown, initPageType hides the old _selectTag, and only
		// then is the field switched, so the new marker stays visible.
		pageType = 0;
		initPageType();
		_selectTag = selectTag;
	}

	public void rubbishTag(GameObject selectTag)
	{
		selectTag.SetActive(true);
		pageType = 1;
		initPageType();
		_selectTag = selectTag;
	}

	public void propTag(GameObject selectTag)
	{
		selectTag.SetActive(true);
		pageType = 2;
		initPageType();
		_selectTag = selectTag;
	}

	public void down()
	{
		// Only the arrows shown by invokeShowInfo keep currentPage within 0 to pageCount.
		currentPage++;
		getItems();
	}

	public void up()
	{
		currentPage--;
		getItems();
	}

	private void close()
	{
		object[] body = new object[1]
		{
			false
		};
		MainFacade.instance.SendNotification("prop_panel", body);
	}

	public void shop()
	{
		// This panel is removed before the shop opens; the second value is 0 here, where the
		// sign-in panel's exchange passes 1.
		UILayer.removePanel("ChooseProp");
		object[] body = new object[2]
		{
			true,
			0
		};
		MainFacade.instance.SendNotification("shop_panel", body);
	}

	private void choose()
	{
		object[] body = new object[1]
		{
			false
		};
		// Sends the item from the last clickProp, so a cell must have been clicked first, then
		// closes the panel the same way close does.
		MainFacade.instance.SendNotification("choose_prop", selectPropCol.userItem);
		MainFacade.instance.SendNotification("prop_panel", body);
	}

	public void breed()
	{
		MainFacade.instance.SendNotification("breeding", true);
	}

	public void inputCode()
	{
		MainFacade.instance.SendNotification("input_code", true);
	}

	public void receiveNotice(INotification notification)
	{
		switch (notification.Name)
		{
		default:
			return;
		case "open_box_consume":
		{
			// Works on the cell from the last clickProp; the count is lowered by one, so a count
			// of 1 becomes 0 and the cell is emptied.
			PropCol propCol = selectPropCol;
			int remaining = propCol.userItem.num - 1;
			if (remaining <= 0)
			{
				propCol.itemProp.gameObject.SetActive(false);
				propCol.num.text = "";
				propCol.GetComponent<BoxCollider>().enabled = false;
				// At zero the count is written back and the item is dropped from listProps, but
				// the grid is not rebuilt; the emptied cell stays in place with its collider off.
				mainData.userItemsDic[propCol.userItem.item_style].num = remaining;
				{
					foreach (UserItems listProp in listProps)
					{
						if (listProp.item_style.Equals(propCol.userItem.item_style))
						{
							// Removing inside the foreach works only because the loop breaks right
							// after.
							listProps.Remove(listProp);
							break;
						}
					}
					// This break leaves the switch, so the PlayerPrefs save below still runs.
					break;
				}
			}
			propCol.num.text = "x" + remaining;
			mainData.userItemsDic[propCol.userItem.item_style].num = remaining;
			break;
		}
		case "get_fish_by_code":
		{
			// Here the count is read as it already stands, without being lowered.
			int count = selectPropCol.userItem.num;
			if (count <= 0)
			{
				selectPropCol.itemFish.gameObject.SetActive(false);
				selectPropCol.num.text = "";
				selectPropCol.GetComponent<BoxCollider>().enabled = false;
				foreach (UserItems listFish in listFishes)
				{
					if (listFish.item_style.Equals(selectPropCol.userItem.item_style))
					{
						listFishes.Remove(listFish);
						break;
					}
				}
				// Unlike the box case, the page is rebuilt, keeping currentPage.
				getItems();
			}
			else
			{
				selectPropCol.num.text = "x" + count;
			}
			// Returning skips the save below; only the box case reaches it.
			return;
		}
		}
		// Writes the whole item dictionary as JSON under "userItems", where the start reads it back.
		PlayerPrefs.SetString("userItems", JsonMapper.ToJson(mainData.userItemsDic));
	}

	public IList<string> noticeList()
	{
		return list;
	}
}
