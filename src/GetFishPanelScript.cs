/*
 * Shows a reward granted by a code, choosing by item_type: 1 shows a collection sprite and loads
 * sounds, 2 shows a rubbish sprite, and 4 and 14 add diamonds or tickets to the saved user. For a
 * level 1 collection item, clickFish and shotEnd play a photo sequence, and timed Invoke calls
 * then run delayGet and close. The sounds are loaded only in rewardInfo, so rewardInfo must run
 * first.
 */
using UnityEngine;

public class GetFishPanelScript : MonoBehaviour {
	public GetReward getReward; 
	public GameObject closeBtn;

	private AudioClip duijiao_ac;
	private AudioClip camera_ac;
	public GameObject album;
	public Animator animator;

	public void rewardInfo(UserItems userItem)
	{  
		getReward.num.text = userItem.num.ToString();
		if(userItem.item_type == 1)
		{
			duijiao_ac = Resources.Load("sounds/duijiao",typeof(AudioClip)) as AudioClip;
			camera_ac = Resources.Load("sounds/camera",typeof(AudioClip)) as AudioClip;
			// The close button stays hidden unless item_level exceeds 1; otherwise the panel
			// closes only through the timers started in shotEnd.
			closeBtn.SetActive(false);
			getReward.fishSprite.spriteName = userItem.item_style;
			getReward.fishSprite.gameObject.AddComponent<TujianAtlasCtrl>();
			getReward.fishSprite.MakePixelPerfect(); 
			if(userItem.item_level > 1)
			{  
				// Above level 1 the fish collider is switched off and col is shown at once.
				getReward.fishSprite.GetComponent<BoxCollider>().enabled = false;	
				getReward.col.MakePixelPerfect();
				getReward.col.gameObject.SetActive(true);
				closeBtn.SetActive(true);
			}
			else if(userItem.item_level == 1)
			{  
				getReward.col.spriteName = "u_tujian_book_goldphoto";
				getReward.goldLight.SetActive(true);
				getReward.col.MakePixelPerfect();
				getReward.title.text = I18N.text(1254);
			}
			getReward.fishSprite.gameObject.SetActive(true);
			if(UILayer.dicPanels.ContainsKey("TujianPanel"))
			{
				MainFacade.instance.SendNotification("get_fish_by_code");
			}
			// Unlocks the level button only when the reward style matches the collection entry for
			// the current level; a level of 0 or below skips the lookup.
			if(GameData.currentGameLevel > 0 && userItem.item_style.Equals(LevelArrayJson.levelTujian[GameData.currentGameLevel].style))
			{
				MainFacade.instance.SendNotification("unlock_levelbtn"); 
			}
		}
		else if(userItem.item_type == 2)
		{
			getReward.rubbishSprite.spriteName = userItem.item_style;
			getReward.rubbishSprite.MakePixelPerfect();
			getReward.rubbishSprite.gameObject.SetActive(true);
			if(UILayer.dicPanels.ContainsKey("TujianPanel"))
			{
				MainFacade.instance.SendNotification("get_fish_by_code");
			}
		}
		else if(userItem.item_type == 4)
		{ 
			// The count is added to the cached user, which is saved as JSON under the user key
			// before consume notifies listeners; type 14 does the same with tickets.
			User user = (MainFacade.instance.RetrieveProxy("gamedata_proxy") as MainData).user;
			user.diamonds = user.diamonds + userItem.num;
			PlayerPrefs.SetString("user",JsonMapper.ToJson(user));
			MainFacade.instance.SendNotification ("consume");
			getReward.diamondSprite.SetActive(true);
		}
		else if(userItem.item_type == 14)
		{
			User user = (MainFacade.instance.RetrieveProxy("gamedata_proxy") as MainData).user;
			user.tickets = user.tickets + userItem.num;
			PlayerPrefs.SetString("user",JsonMapper.ToJson(user));
			MainFacade.instance.SendNotification ("consume");
			getReward.shellSprite.SetActive(true);
		}
	}

	public void clickFish(GameObject shot)
	{
		// The collider is switched off here too, so a second click can't restart the shot.
		getReward.fishSprite.GetComponent<BoxCollider>().enabled = false;
		NGUITools.PlaySound(duijiao_ac,GameMain.soundVol);
		shot.SetActive(true);
	}

	public void shotEnd(GameObject shot,GameObject flashWrite)
	{
		shot.SetActive(false);
		flashWrite.SetActive(true);
		NGUITools.PlaySound(camera_ac,GameMain.soundVol);
		getReward.col.gameObject.SetActive(true);
		getReward.title.gameObject.SetActive(true);
		// delayGet runs 2 seconds from now and schedules close 1.5 seconds later, so the panel
		// hides 3.5 seconds after shotEnd.
		Invoke("delayGet",2f);
	}

	private void delayGet()
	{
		animator.enabled = true;
		album.SetActive(true);
		album.GetComponent<TweenPosition>().enabled = true;
		Invoke("close",1.5f);
	}
	
	private void close () 
	{
        MainFacade.instance.SendNotification("get_fish_panel", new object[] { false });
	}

}
