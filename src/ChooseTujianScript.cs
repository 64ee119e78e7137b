/*
 * Lets the player pick one owned item from a paged grid. Set type first, then call init: types 0
 * and 1 list male or female fish items, type 2 lists item type 2 and type 3 lists item type 100.
 * Matching items from mainData.userItemsDic with a positive num go into listItems, which getItems
 * shows 25 per page in a fresh copy of the template grid. clickProp keeps a single selection, and
 * choose sends it with choose_prop before closing.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;

public class ChooseTujianScript : MonoBehaviour,IPanel {
	private List<UserItems> listItems = new List<UserItems>();

	// choose info, selected info....
	public int type;
	private IList<string> list = new List<string>();
	private string chooseItem = "";

	public UIButton chooseBtn;

	// item info....
	private PropCol selectPropCol;
	public GameObject grid;
	public GameObject itemClone;
	private GameObject tempGrid;
	/// <summary>
	/// Cells per page; every page is filled to this count, with empty cells past the list's end.
	/// </summary>
	private int onePageCount =25;
	private int pageCount;
	private int currentPage;
	public GameObject upArrow;
	public GameObject downArrow;

	public GameObject[] tagTitle;

	public GameObject[] ctrlBtns;
	public UILabel propName;
	public UILabel propDesc;

	private MainData mainData;

	private void initItemsList(int propType){
		foreach (string key in mainData.userItemsDic.Keys) {
			UserItems userItem = mainData.userItemsDic[key];
			if (userItem.num>0 && userItem.item_type==propType) {
				if (propType==1) {
					// Fish items are filtered by the sex of the fish their item_style maps to: "m"
					// for type 0, "f" for type 1.
					string sex = LevelArrayJson.allTujian[LevelArrayJson.tujianFishId[userItem.item_style]].sex;
					if (type==0 && sex.Equals("m")) {
						listItems.Add(userItem);
					}else if (type==1 && sex.Equals("f")){
						listItems.Add(userItem);
					}
				}else{
					listItems.Add(userItem);
				}
			}
		}

		// An empty list for types 0 to 2 shows message 1250 and builds no grid; type 3 still
		// builds an empty page, and init then swaps ctrlBtns[0] for ctrlBtns[1].
		if (listItems.Count==0 && type!=3) {
			MainFacade.instance.SendNotification("out_panel",I18N.text(1250));
			return;
		}
		initPageType();
	}

	public void init(){
		mainData = (MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy");

		chooseBtn.isEnabled = false;
		if (type==0) {
			initItemsList(1);
			tagTitle[0].SetActive(true);
		}else if (type==1) {
			initItemsList(1);
			tagTitle[1].SetActive(true);
		}else if (type==2) {
			initItemsList(2);
		}else if (type==3) {
			initItemsList(100);
			if (listItems.Count==0) {
				ctrlBtns[0].SetActive(false);
				ctrlBtns[1].SetActive(true);
			}
		}
	}

	private void initPageType(){
		// pageCount is the 0-based index of the last page: 25 items give 0, 26 give 1, 50 give 1,
		// and 0 items give -1.
		pageCount = listItems.Count % onePageCount == 0 ? listItems.Count / onePageCount - 1: listItems.Count / onePageCount;
		getItems();
	}

	private void getItems(){
		upArrow.SetActive(false);
		downArrow.SetActive(false);
		if (tempGrid != null) {
			GameObject.Destroy(tempGrid);
		}
		// Each page is a new copy of the template grid at the same spot, and the previous copy is
		// destroyed first.
		GameObject gridCopy = NGUITools.AddChild (grid.transform.parent.gameObject,grid);
		gridCopy.transform.localPosition = grid.transform.localPosition;
		tempGrid = gridCopy;
		for (int i=0;i<onePageCount;i++){
			GameObject cell = NGUITools.AddChild (gridCopy,itemClone);
            cell.transform.localScale = itemClone.transform.localScale;
            int index = i + currentPage*onePageCount;
            // Indexes below 10 get a leading zero, e.g. 7 gives "07", so all names have at least
            // two digits.
            cell.name +=index<10?"0" + index:index.ToString();
			PropCol propCol = cell.GetComponent<PropCol>();
			UserItems item = null;
			int type = 0;
			if(index<listItems.Count){
				item = listItems[index];
				// This local type maps this.type to the PropCol display mode: 0 or 1 give 0, 2
				// gives 1, 3 gives 2.
				if (this.type==0 || this.type==1) {
					type = 0;
				}else if (this.type==2) {
					type = 1;
				}else if(this.type==3){
					type = 2;
				}
			}
			propCol.userItem = item;
			propCol.setProp(type);
		}

		gridCopy.GetComponent<UIGrid> ().repositionNow = true;
		Invoke ("invokeShowInfo",0.2f);
	}

	private void invokeShowInfo(){
		// Arrows show only when there is more than one page: down on the first, up on the last,
		// both in between.
		if (pageCount>0) {
			if (currentPage==0) {
				downArrow.SetActive(true);
				upArrow.SetActive(false);
			}else if (currentPage==pageCount) {
				downArrow.SetActive (false);
				upArrow.SetActive (true);
			}else {
				downArrow.SetActive (true);
				upArrow.SetActive (true);
			}
		}

		tempGrid.SetActive(true);
	}

	/// <summary>
	/// Clicks the prop.
	/// </summary>
	/// <param name="propCol">Prop col.</param>
	public void clickProp(PropCol propCol){
		// The selected cell's collider is off so it cannot be clicked again; the previous
		// selection gets its collider and check mark back.
		propCol.GetComponent<BoxCollider> ().enabled = false;
		if (selectPropCol!=null) {
			selectPropCol.GetComponent<BoxCollider> ().enabled = true;
			selectPropCol.check.SetActive (false);
		}
		selectPropCol = propCol;
		propCol.check.SetActive (true);

		if (propCol.userItem.item_type==100) {
            // The item's text must hold a '#', split into name before it and description after it.
            string[] info =  I18N.text(propCol.userItem.item_style).Split('#');
			propName.text = info[0];
			propDesc.text = info[1];
			breedProp ();
		}else if (propCol.userItem.item_type==1) {
			chooseBtn.isEnabled = true;
		}else if (propCol.userItem.item_type==2) {
			chooseBtn.isEnabled = true;
		}
	}

	/// <summary>
	/// next page.
	/// </summary>
	public void down(){
		// down and up do no bounds checks; the arrows shown by invokeShowInfo keep currentPage
		// within 0 to pageCount.
		currentPage ++;
		getItems ();
	}

	/// <summary>
	/// up page.
	/// </summary>
	public void up(){
		currentPage --;
		getItems ();
	}

	/// <summary>
	/// breed prop info.
	/// </summary>
	private void breedProp(){
		ctrlBtns [2].SetActive (true);
		ctrlBtns [2].GetComponent<TweenPosition> ().Play();
	}

	private void closeBreedProp(){
		selectPropCol.check.SetActive (false);
		if (selectPropCol != null) {
			selectPropCol.GetComponent<BoxCollider> ().enabled = true;
			selectPropCol.check.SetActive (false);
		}
		ctrlBtns [2].SetActive (false);
		// The position tween is reset so its next Play in breedProp starts from the beginning.
		ctrlBtns [2].GetComponent<TweenPosition> ().ResetToBeginning ();
	}

	/// <summary>
	/// close breed info show close close button and active choose button
	/// </summary>
	private void choosePropInfo(){
		chooseBtn.isEnabled = true;
		ctrlBtns [2].SetActive (false);
		ctrlBtns [2].GetComponent<TweenPosition> ().ResetToBeginning ();
	}

	/// <summary>
	/// close chooseinfo panel
	/// </summary>
	private void close(){
		object[] param = new object[1];
		param[0] = false;
		MainFacade.instance.SendNotification ("choose_tujian",param);
	}

	/// <summary>
	/// go to shop....
	/// </summary>
	private void shop(){
        object[] param = new object[2];
        param[0] = true;
        param[1] = 0;
        MainFacade.instance.SendNotification ("shop_panel",param);
        close();
	}

	/// <summary>
	/// choose chang symbol
	/// </summary>
	private void choose(){
		// chooseBtn is enabled only after a selection, so selectPropCol is set when this button is
		// used.
		MainFacade.instance.SendNotification ("choose_prop",selectPropCol.userItem);
		close ();
	}

	#region notice.....
	public void receiveNotice (INotification notification){
		string name = notification.Name;
	}

	public IList<string> noticeList (){
		return list;
	}
	#endregion
}
