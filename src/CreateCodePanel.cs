/*
 * Shows the fish at chooseLevelNum in LevelArrayJson.allTujian and lets the user spend diamonds on
 * a code request for it. Awake caches the user from the game-data proxy, and Start and getCode
 * both rely on it. getCode checks the balance locally, shows a connection panel and posts the user
 * id and fish number. callBack hides that panel and handles the reply. On success it deducts the
 * price, decrements the owned count for the fish's style, starts the sprite's tweens and shows
 * tagItem.
 */
using System;
using UnityEngine;
using SimpleJSON;
using DG.Tweening;

public class CreateCodePanel : MonoBehaviour
{
	private void Awake()
	{
		this.user = ((MainData)MainFacade.instance.RetrieveProxy ("gamedata_proxy")).user;
	}

	private void Start()
	{
		TujianFish tujianFish = LevelArrayJson.allTujian [this.chooseLevelNum];
		this.fishSprite.spriteName = tujianFish.style;
		this.fishSprite.gameObject.AddComponent<TujianAtlasCtrl> ();
		this.fishSprite.MakePixelPerfect ();
		this.sex.spriteName = "sex_" + tujianFish.sex;
		this.priceLabel.text = this.prise.ToString ();
	}

	public void close()
	{
		MainFacade.instance.SendNotification ("create_code_panel", new object[]
		{
			false
		});
	}

	private void getCode()
	{
		// A balance equal to the price passes (10 - 10 = 0). A balance of 9 shows a message and
		// sends no request.
		if (this.user.diamonds - this.prise >= 0)
		{
			MainFacade.instance.SendNotification ("connection_panel", true);
			HttpResponse.sendByJava ("fishes/createCode.html", new HttpResponse.OnResponse (this.callBack), new object[]
			{
				"userId=" + this.user.user_id,
				"fishNo=" + this.chooseLevelNum
			});
			UILayer.removePanel ("Pearls");
		}
		else
		{
			MainFacade.instance.SendNotification ("out_panel", I18N.text (1003));
		}
	}

	private void callBack(string json)
	{
		Debug.Log (json);
		MainFacade.instance.SendNotification ("connection_panel", false);
		JSONNode jsonnode = JSON.Parse (json);
		// A bare "error" reply is treated as a broken connection before any field is used.
		if (json.Equals ("error"))
		{
			MainFacade.instance.SendNotification ("connection_break");
		}
		else
		{
			// Only codes 1001 and 1002 show a message. Any other non-empty error falls through and
			// changes nothing.
			if (jsonnode ["error"] != null && !jsonnode ["error"].Value.Equals (""))
			{
				if (jsonnode ["error"].Value.Equals ("1001"))
				{
					MainFacade.instance.SendNotification ("out_panel", I18N.text (1003));
					return;
				}
				if (jsonnode ["error"].Value.Equals ("1002"))
				{
					MainFacade.instance.SendNotification ("out_panel", I18N.text (1148));
					return;
				}
			}
			else
			{
				this.info.SetActive (false);
				jsonnode ["fish_code"].Value.ToString ();
				// Diamonds are deducted only on a successful reply, not when the request is sent.
				this.user.diamonds = this.user.diamonds - this.prise;
				MainFacade.instance.SendNotification ("consume");
				string style = LevelArrayJson.allTujian [this.chooseLevelNum].style;
				// This assumes the fish's style is already a key in userItemsDic.
				EncapsulateUserItems.userItemsDic [style].num--;
				MainFacade.instance.SendNotification ("get_fish_by_code");
				( this.fishSprite.GetComponent<TweenPosition>()).enabled = true;
				( this.fishSprite.GetComponent<TweenScale>()).enabled = true;
				this.tagItem.SetActive (true);
				MainFacade.instance.SendNotification ("out_panel", I18N.text (1251));
			}
		}
	}

	public UISprite sex;

	public UISprite fishSprite;

	public int chooseLevelNum;

	private int prise = 10;

	public UILabel priceLabel;

	private User user;

	public GameObject info;

	public GameObject tagItem;
}
