/*
 * Shows the player's diamonds or tickets, chosen by type, and refreshes the display on each
 * consume notification.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class PearlsScript : MonoBehaviour,IPanel{
	IList<string> list = new List<string>();
	public UILabel pearlsNum;
	public UISprite tagSprite;
	User user;
	public int type;

	public void reset () {
		user = ((MainData)MainFacade.instance.RetrieveProxy ("gamedata_proxy")).user;
		if (type == 0) {
			pearlsNum.text = user.diamonds.ToString();
			tagSprite.spriteName = "diamonds";
		}else if (type == 1) {
			pearlsNum.text = user.tickets.ToString();
			tagSprite.spriteName = "tickets";
		}else{
		}
	}

	void Awake () {
		list.Add ("consume");
		new MediatorCreate (this);
	}

	/// <summary>
	/// Type 0 opens the strength purchase; type 1 opens the rank list and closes the shop panel.
	/// </summary>
	void toBuyDiamond () {
		if (type == 0) {
			MainFacade.instance.SendNotification("buy_strength",true);
		}else if (type == 1) {
			Facade.Instance.SendNotification ("rank_list", true);
			Facade.Instance.SendNotification ("shop_panel", new object[]{false});
		}else{
		}
	}

	public void receiveNotice (INotification notification)
	{
		string noticeName = notification.Name;
		switch (noticeName) {
			case "consume":
			// A consume notice without a body keeps the current type; reset then reads the user
			// again, and a type other than 0 or 1 leaves the display unchanged.
			if (notification.Body != null) {
				type = (int)notification.Body;
			}
			reset ();
			break;
		}
	}

	public IList<string> noticeList ()
	{
		return list;
	}
}
