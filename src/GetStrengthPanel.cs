/*
 * Lets the player refill strength for a fixed 100 diamonds, buy limited strength through payment,
 * or open the rank list. The user is read once in Awake, so fullStrength checks and callBackUser
 * changes that same object.
 */
using UnityEngine;
using System;

public class GetStrengthPanel : MonoBehaviour {

	public UILabel priceLabel;
	private int price = 100;
	private User user;
	public GameObject limitButton;
	
	void Awake () {
		user = (MainFacade.instance.RetrieveProxy("gamedata_proxy") as MainData).user;
        priceLabel.text = "x" + price.ToString();
	}
	//恢复体力
	private void fullStrength () {
		int diamonds = user.diamonds;
		// The full check comes first, so a player who has full strength and too few diamonds gets
		// the full message.
		if (user.strength >= user.strength_ceiling) {
            MainFacade.instance.SendNotification("out_panel", I18N.text(1169)); //体力已满
            return;
		}
		if(diamonds < price) {
            MainFacade.instance.SendNotification("out_panel", I18N.text(1003));  //砖石不足
            return;
		}
		callBackUser ();
	}

	private void callBackUser () {
		user.diamonds = user.diamonds - price;
		// strength_time is stamped with the local time before the countdown restarts from the
		// updated user.
		user.strength_time = DateTime.Now.ToString();
		user.strength = user.strength_ceiling;
		PlayerPrefs.SetString("user",JsonMapper.ToJson(user));
        MainFacade.instance.SendNotification("consume");
        MainFacade.instance.SendNotification("out_panel", I18N.text(5038));   //恢复体力成功
		GameMain.countDownCtrl.GetComponent<CountDown>().startTime(user);
	}

	private void getLimitStrength () {
		// The en_US locale gets the strength_en payment id; every other language uses strength.
		if(I18N.language.Equals("en_US"))
		{
			MainFacade.instance.SendNotification("to_payment","strength_en");
		}else{
			MainFacade.instance.SendNotification("to_payment","strength");
		}
	}

	private void toLimit () {
		UILayer.removePanel("LevelGamePanel");
		UILayer.removePanel("GetStrengthPanel");
        MainFacade.instance.SendNotification("rank_list", true); //无限体力榜
	}
	
	private void close () {
        MainFacade.instance.SendNotification("get_strength", false);
	}
}
