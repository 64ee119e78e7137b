/*
 * Fills a fish detail panel for entry chooseLevelNum of LevelArrayJson.allTujian. The caller sets
 * chooseLevelNum, hasFish and item_level before calling setFishInfo. That method shows full info
 * for an owned fish and a hint view otherwise, both with a star row and either the appear level or
 * a breed label. The private handlers send notifications to close the panel, open the code panel,
 * breed, or jump to the fish's level.
 */
using UnityEngine;
using com.almetor.core;

public class TujianInfo : MonoBehaviour {
	public int chooseLevelNum;
	public bool hasFish;
	public int item_level;
	public UILabel levelNum;
	public RareStar rareStar;
	public UILabel fishName;
	public UISprite fishSprite;
	public UISprite fishCol;
	public UISprite sex;
	public UILabel desc;
	public UILabel fishNumber;
	public UnGetFishInfo unGetFishInfo;
	public GameObject info;
	public GameObject appearBtn1;
	public GameObject breedLabel1;
	public GameObject appearBtn2;
	public GameObject breedLabel2;
	public GameObject[] btns;
	public UIButton createGeneBtn;
	public GameObject[] backBoard;
	private MainData mainData;
	
	public void setFishInfo()
	{
		mainData = (MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy");
		
		TujianFish fish = LevelArrayJson.allTujian[chooseLevelNum];
		fishNumber.text = "No." + chooseLevelNum;

		// Players below stage 3 cannot use the gene button.
		if(((MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy")).PlayerStage.stage <3)
		{
			createGeneBtn.isEnabled=false;
		}
		backBoard[1].SetActive(true);
		// Picks btns[1] when a ChooseProp panel is open, and btns[0] otherwise.
		if (UILayer.dicPanels.ContainsKey("ChooseProp"))
		{
			btns[1].SetActive(true);
		}
		else
		{
			btns[0].SetActive(true);
		}
		if (hasFish)
		{
			if (fish.appearLevel != 0)
			{
				levelNum.text = fish.appearLevel.ToString();
			}
			else
			{
				appearBtn1.SetActive(false);
				breedLabel1.SetActive(true);
			}
			if (item_level >= 1)
			{
				fishCol.spriteName = "u_tujian_book_goldphoto";
				fishCol.MakePixelPerfect();
			}
			// getDiff is the star count to show, so it must not exceed the number of stars in
			// rareStar.
			rareStar.showStar(fish.getDiff);
			
			fishSprite.spriteName = fish.style;
			fishSprite.gameObject.AddComponent<TujianAtlasCtrl>();
			fishSprite.MakePixelPerfect();
			info.SetActive(true);
			unGetFishInfo.gameObject.SetActive(false);
			// Falls back to "N/A" when I18N has no text for style + "_name".
			fishName.text = I18N.text(fish.style + "_name")==null?"N/A":I18N.text(fish.style + "_name");
			
			sex.spriteName = "sex_" + fish.sex;
		}
		else 
		{
			unGetFishInfo.gameObject.SetActive(true);
			info.SetActive(false);
			if (fish.appearLevel != 0)
			{
				unGetFishInfo.levelNum.text = fish.appearLevel.ToString();
			}
			else
			{
				appearBtn2.SetActive(false);
				breedLabel2.SetActive(true);
			}
			unGetFishInfo.rareStar.showStar(fish.getDiff);
		}
		fishSprite.MakePixelPerfect();
	}

	void toAppearBtn (bool isAppear) 
	{
	}
	
	private void close()
	{
		object[] notifyData = new object[2];
		// Sends tujian_info with false in the first slot and nothing in the second.
		notifyData[0] = false;
		MainFacade.instance.SendNotification("tujian_info", notifyData);
	}
	
	private void toGetCode()
	{
		object[] data = new object[2];
		data[0] = true;
		data[1] = chooseLevelNum;
		MainFacade.instance.SendNotification("create_code_panel", data);
	}
	
	private void breeding()
	{
		MainFacade.instance.SendNotification("breeding", true);
	}
	
	private void toLevel()
	{
		// The level is set before choose_level is sent, so the level screen sees the fish's appear
		// level; then this panel closes.
		GameData.currentGameLevel = LevelArrayJson.allTujian[chooseLevelNum].appearLevel;
		MainFacade.instance.SendNotification("choose_level", "notNull");
		close();
	}
	
	private void link()
	{
		MonoBehaviorFactory.getInstance<LinkCommunityScript>();
	}
	
	private void closeLoading()
	{
		MainFacade.instance.SendNotification("connection_panel", false);
	}
}
