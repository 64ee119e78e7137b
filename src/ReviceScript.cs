/*
 * Revive panel shown when a run ends. Awake registers the panel for "revive_buy" notices and shows
 * either the count of owned revive items or the diamond price. revive pays with diamonds;
 * callbackRevive handles a server reply for using an owned revive item. Both paths hide the panel
 * and send "to_revive" on success. close either ends the game in limit mode or swaps the buttons
 * to the refusal set.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using PureMVC.Interfaces;
using System.Collections.Generic;
using LitJson;

public class ReviceScript : MonoBehaviour,IPanel
{
	private User user = null;

	public UILabel title;
	public UILabel labelTimes;
	public UILabel priceNum;

	public GameObject refuseBtns;
	public GameObject chooseBtns;
	
	private int times = 0;

	void Awake()
	{
		user = ((MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy")).user;

		list.Add("revive_buy");
		new MediatorCreate(this);

		processTimes();
	}

	private void processTimes()
	{
		// If key 6 is absent, times keeps its last value (0 on the first run), so the price is
		// shown.
		if (EncapsulateUserItems.propsDic.ContainsKey(6))
		{
			times = EncapsulateUserItems.propsDic[6];
		}

		if (times != 0)
		{
			labelTimes.text = times+"";
			labelTimes.gameObject.SetActive(true);
		}else{
			priceNum.text = GameData.revive_price+"";
			priceNum.gameObject.SetActive(true);
		}
	}
	
	public void close()
	{
		if (GameData.gameModelLimit)
		{
			MainFacade.instance.SendNotification("game_over",GameData.scoreStatis);
			MainFacade.instance.SendNotification("revice_panel", false);
		}else{
			refuseBtns.SetActive(true);
			chooseBtns.SetActive(false);
			title.text = I18N.text(5041);

			priceNum.gameObject.SetActive(false);
		}
	}

	public void homePage()
	{
		MainFacade.instance.SendNotification("revice_panel", false);

		MainFacade.instance.SendNotification("choose_level");
	}

	public void replay()
	{
		MainFacade.instance.SendNotification("revice_panel", false);

		MainFacade.instance.SendNotification("game_replay");
	}
	
	/// <summary>
	/// The user is reread from the proxy before checking. Music resumes and "consume" is sent
	/// whether or not the diamonds were enough.
	/// </summary>
	void revive()
	{
		user = ((MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy")).user;
		if (user.diamonds < GameData.revive_price)
		{
			MainFacade.instance.SendNotification("out_panel",I18N.text(1003));
		}else{
			callbackUser();
		}

		GameMain.musicClip.PlayDelayed(0.5f);

		MainFacade.instance.SendNotification("consume");
	}

	void callbackUser()
	{
		// The price doubles after each paid revive, e.g. 10 is paid and the next costs 20;
		// GameData is static, so the higher price carries over to later panels.
		user.diamonds -= GameData.revive_price;
		GameData.revive_price *= 2;
		PlayerPrefs.SetString("user", JsonMapper.ToJson(user));
		MainFacade.instance.SendNotification("revice_panel", false);
		MainFacade.instance.SendNotification("to_revive", true);
	}
	
	
	void get()
	{
		MainFacade.instance.SendNotification("buy_strength", true);
	}

	void callbackRevive(string json)
	{
		MainFacade.instance.SendNotification("connection_panel",false);
		if (json.Equals("error"))
		{
			MainFacade.instance.SendNotification("connection_break");
		}else{
			// A JSON "error" field is handled like the plain "error" reply. On success the local
			// count drops by one and the user's items are reloaded from the reply.
			if (JSON.Parse(json)["error"].Equals("error"))
			{
				MainFacade.instance.SendNotification("connection_break");
			}else{
				JSONNode result = JSON.Parse(json);
				times--;
				labelTimes.text = times+"";

				EncapsulateUserItems.retrieveUserItems(result["userItem"]);

				MainFacade.instance.SendNotification("revice_panel", false);
				MainFacade.instance.SendNotification("to_revive", true);
				GameMain.musicClip.PlayDelayed(0.5f);
			}
		}
	}

	private IList<string> list = new List<string>();
	
	/// <summary>
	/// A "revive_buy" notice recomputes which of the count and the price is shown.
	/// </summary>
	public void receiveNotice(INotification notification)
	{
		string name = notification.Name;

		switch (name)
		{
		case "revive_buy":
			processTimes();
			break;
		}
	}
	
	public IList<string> noticeList()
	{
		return list;
	}
}
