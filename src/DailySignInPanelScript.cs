/*
 * Daily sign-in panel: it builds one cell per reward day and lets the player claim today's reward,
 * pay diamonds to fill in a missed day, and claim cumulative rewards by level. Reward data is
 * cached in EncapsulateDailyReward and fetched only when that cache is empty. Each request
 * callback shows the break panel on the literal reply "error"; otherwise it updates balances,
 * items and records from the reply. _dailyReward holds whichever reward view was opened last, and
 * effectSignItem is the cell that hideRewardViewEnd turns green.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using SimpleJSON;
using UnityEngine;

public class DailySignInPanelScript : MonoBehaviour
{
	private Color strengthColor = new Color(33f / 255f, 1f, 0f, 1f);

	public GameObject signParent;

	public GameObject[] signObjs;

	public GameObject[] boardInfo;

	public UILabel hailuoNum;

	private User user;

	/// <summary>
	/// One cell per reward_date, filled by setSignCompoment and looked up by the sign and fill-in
	/// callbacks.
	/// </summary>
	private Dictionary<string, SignItem> dicSignItems = new Dictionary<string, SignItem>();

	private DailyReward _dailyReward;

	public AllSignRewardBtn[] allSignRewardBtns;

	public GameObject dailyRewardCompoment;

	public GameObject dailyGrid;

	/// <summary>
	/// The reward whose date equals the current sign record's date, found while the cells are
	/// built.
	/// </summary>
	private DailyReward currentDailyReward;

	/// <summary>
	/// Diamonds charged per fill-in; fillIn checks the balance against this value and sends it with
	/// the request.
	/// </summary>
	private int fillPrice = 50;

	/// <summary>
	/// Reward of the missed-day cell last opened through toFillSign; fillIn and its callback act on
	/// it.
	/// </summary>
	private DailyReward chooseFillreward;

	public UILabel fillPriceLabel;

	/// <summary>
	/// Level parsed from the clicked cumulative button's name; getAllSignReward sends it.
	/// </summary>
	private int currentAllsignLevel;

	private SignItem effectSignItem;

	private void Awake()
	{
		fillPriceLabel.text = fillPrice.ToString();
		foreach (AllSignRewardBtn allSignRewardBtn in allSignRewardBtns)
		{
			// Default text for every cumulative button; setSignCompoment overrides it only for
			// states -1 and 1.
			allSignRewardBtn.info.text = I18N.text(1228);
		}
		user = ((MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy")).user;
		hailuoNum.text = user.tickets.ToString();
		// An empty cache triggers a fetch whose callback builds the cells; otherwise the cells are
		// built straight from the cache.
		if (EncapsulateDailyReward.dailyRewardList.Count == 0)
		{
			MainFacade.instance.SendNotification("connection_panel", true);
			HttpResponse.sendByJava("userDatas/setDailyReward.html", callbackInfo, "userId=" + user.user_id);
		}
		else
		{
			setSignCompoment();
		}
	}

	public void hideRewardViewEnd(GameObject go)
	{
		// effectSignItem must have been set by a sign or fill-in callback before this runs.
		buttonGreen(effectSignItem);
		// Resets the info tween to its start and the scale to one before hiding, ready for the
		// next reward view.
		go.GetComponent<RewardViewScript>().info.GetComponent<TweenScale>().ResetToBeginning();
		go.GetComponent<RewardViewScript>().info.transform.localScale = Vector3.one;
		go.SetActive(value: false);
	}

	private void callbackInfo(string json)
	{
		MainFacade.instance.SendNotification("connection_panel", false);
		// The reply "error" means the request failed; the break panel is shown and nothing is
		// built.
		if (json.Equals("error"))
		{
			MainFacade.instance.SendNotification("connection_break");
			return;
		}
		EditorDebug.Log(json);
		JSONNode jsonNode = JSON.Parse(json);
		EncapsulateDailyReward.encapulateDailyReward(jsonNode);
		EncapsulateDailyReward.encapulateDailySignRecord(jsonNode);
		EncapsulateDailyReward.encapulateAllSignRecord(jsonNode);
		EncapsulateDailyReward.encapulateDailyAllSign(jsonNode);
		// currentSign must be set before setSignCompoment, which compares every reward date with
		// it.
		EncapsulateDailyReward.currentSign = EncapsulateDailyReward.retrieveDailySignRecord(jsonNode["currentSignRecord"]);
		setSignCompoment();
	}

	private void setSignCompoment()
	{
		foreach (DailyReward dailyReward in EncapsulateDailyReward.dailyRewardList)
		{
			if (dailyReward.reward_date.Equals(EncapsulateDailyReward.currentSign.sign_date))
			{
				currentDailyReward = dailyReward;
			}
			GameObject cell = NGUITools.AddChild(dailyGrid, dailyRewardCompoment);
			SignItem signItem = cell.GetComponent<SignItem>();
			// A copy of the reward is attached to the cell, and toFillSign reads it back from the
			// clicked object.
			DailyReward cellReward = cell.AddComponent<DailyReward>();
			cellReward.id = dailyReward.id;
			cellReward.rewardStyle = dailyReward.rewardStyle;
			cellReward.reward_date = dailyReward.reward_date;
			cellReward.rewardNum = dailyReward.rewardNum;
			cellReward.typeId = dailyReward.typeId;
			// The day is the date text from index 6 on: a date ending in "07" gives the cell name
			// "07" and the title "7".
			string day = dailyReward.reward_date.Substring(6);
			cell.name = day;
			signItem.title.text = int.Parse(day).ToString();
			if (EncapsulateDailyReward.dailySignRecordDic.ContainsKey(dailyReward.reward_date))
			{
				DailySignRecord dailySignRecord = EncapsulateDailyReward.dailySignRecordDic[dailyReward.reward_date];
				// State 0 on a past day makes the cell a red fill-in button, state 0 on today
				// leaves it as built, and state 1 marks it green.
				if (dailySignRecord.state == 0)
				{
					if (!dailySignRecord.sign_date.Equals(EncapsulateDailyReward.currentSign.sign_date))
					{
						buttonRed(signItem, cell);
					}
				}
				else if (dailySignRecord.state == 1)
				{
					signItem.state.spriteName = "u_btnGreen_default";
				}
			}
			else if (int.Parse(dailyReward.reward_date) < int.Parse(EncapsulateDailyReward.currentSign.sign_date))
			{
				buttonRed(signItem, cell);
			}
			// Add throws if two rewards share a reward_date.
			dicSignItems.Add(dailyReward.reward_date, signItem);
			cell.SetActive(value: true);
		}
		dailyGrid.GetComponent<UIGrid>().repositionNow = true;
		foreach (int key in EncapsulateDailyReward.allSignRecordDic.Keys)
		{
			AllSignRecord allSignRecord = EncapsulateDailyReward.allSignRecordDic[key];
			// State -1 greys the button and state 1 makes it green and clickable; other states
			// keep the default text. rewardLevel indexes allSignRewardBtns directly.
			if (allSignRecord.state == -1)
			{
				allSignRewardBtns[allSignRecord.rewardLevel].info.text = I18N.text(1227);
				allSignRewardBtns[allSignRecord.rewardLevel].background.spriteName = "u_btnMain_disabled";
			}
			else if (allSignRecord.state == 1)
			{
				allSignRewardBtns[allSignRecord.rewardLevel].info.text = I18N.text(1229);
				allSignRewardBtns[allSignRecord.rewardLevel].background.spriteName = "u_btnMainGreen_default";
				allSignRewardBtns[allSignRecord.rewardLevel].GetComponent<BoxCollider>().enabled = true;
			}
		}
		// If today is unsigned, the first reward view opens with today's reward.
		if (EncapsulateDailyReward.currentSign.state == 0)
		{
			boardInfo[0].SetActive(value: true);
			_dailyReward = currentDailyReward;
			boardInfo[0].GetComponent<RewardViewScript>().init(currentDailyReward);
		}
	}

	/// <summary>
	/// Turns a missed day into a clickable, breathing fill-in button with its day number hidden.
	/// </summary>
	private void buttonRed(SignItem signItem, GameObject cloneObject)
	{
		signItem.state.spriteName = "u_btnJn_default";
		cloneObject.GetComponent<BoxCollider>().enabled = true;
		signItem.title.gameObject.SetActive(value: false);
		signItem.fill.SetActive(value: true);
		cloneObject.GetComponent<ButtonBreath>().enabled = true;
	}

	private void buttonGreen(SignItem signItem)
	{
		// Undoes buttonRed: it restores the template's scale, turns off the collider and
		// breathing, shows the day number again and plays the cell's effect.
		signItem.transform.localScale = dailyRewardCompoment.transform.localScale;
		signItem.GetComponent<BoxCollider>().enabled = false;
		signItem.GetComponent<ButtonBreath>().enabled = false;
		signItem.fill.SetActive(value: false);
		signItem.title.gameObject.SetActive(value: true);
		signItem.showEffect();
	}

	/// <summary>
	/// The clicked object is not used; only the user id is sent.
	/// </summary>
	private void getSignReward(GameObject go)
	{
		MainFacade.instance.SendNotification("connection_panel", true);
		HttpResponse.sendByJava("userDatas/getDailyReward.html", callbackToSign, "userId=" + user.user_id);
	}

	private void callbackToSign(string json)
	{
		MainFacade.instance.SendNotification("connection_panel", false);
		if (json.Equals("error"))
		{
			MainFacade.instance.SendNotification("connection_break");
			return;
		}
		JSONNode jsonNode = JSON.Parse(json);
		// The user is replaced by what takeBalances returns for the parsed reply, and the ticket
		// label is refreshed from it.
		user = ((MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy")).takeBalances(EncapsulateUser.encapsulation(jsonNode));
		hailuoNum.text = user.tickets.ToString();
		MainFacade.instance.SendNotification("consume");
		// Today's cell is remembered for hideRewardViewEnd.
		SignItem signItem = dicSignItems[currentDailyReward.reward_date];
		effectSignItem = signItem;
		_dailyReward = currentDailyReward;
		AllSignRecord record = EncapsulateDailyReward.retrieveAllSignRecord(jsonNode["allSignRecord"]);
		allSignStateChange(record);
		DailySignRecord signRecord = EncapsulateDailyReward.retrieveDailySignRecord(jsonNode["dailySignRecord"]);
		// The returned record becomes currentSign and replaces today's entry in the record
		// dictionary.
		EncapsulateDailyReward.currentSign = signRecord;
		EncapsulateDailyReward.dailySignRecordDic[EncapsulateDailyReward.currentSign.sign_date] = signRecord;
		EncapsulateUserItems.init(jsonNode);
		// Enabling the info tween starts its animation on the first reward view; hideRewardViewEnd
		// later resets it.
		boardInfo[0].GetComponent<RewardViewScript>().info.GetComponent<TweenScale>().enabled = true;
	}

	private void exchange()
	{
		object[] body = new object[2]
		{
			true,
			1
		};
		// Opens the shop with 1 as the second value, then closes this panel.
		MainFacade.instance.SendNotification("shop_panel", body);
		MainFacade.instance.SendNotification("sign_in_panel", false);
	}

	private void closeTips()
	{
		boardInfo[1].SetActive(value: false);
		boardInfo[2].SetActive(value: false);
	}

	private void toFillSign(GameObject go)
	{
		// go must carry the DailyReward attached in setSignCompoment.
		chooseFillreward = go.GetComponent<DailyReward>();
		boardInfo[1].SetActive(value: true);
		_dailyReward = chooseFillreward;
		boardInfo[1].GetComponent<RewardViewScript>().init(chooseFillreward);
	}

	private void close()
	{
		MainFacade.instance.SendNotification("sign_in_panel", false);
	}

	private void fillIn()
	{
		// Checks the balance before sending: with 40 diamonds, 40 - 50 = -10 is below 0 and a
		// message is shown; with exactly 50 the request goes out.
		if (user.diamonds - fillPrice < 0)
		{
			MainFacade.instance.SendNotification("out_panel", I18N.text(1003));
			return;
		}
		MainFacade.instance.SendNotification("connection_panel", true);
		HttpResponse.sendByJava("userDatas/fillSign.html", callbackFillSign, "userId=" + user.user_id, "diamond=" + fillPrice, "rewardDate=" + chooseFillreward.reward_date);
	}

	private void callbackFillSign(string json)
	{
		MainFacade.instance.SendNotification("connection_panel", false);
		if (json.Equals("error"))
		{
			MainFacade.instance.SendNotification("connection_break");
			return;
		}
		JSONNode jsonNode = JSON.Parse(json);
		user = ((MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy")).takeBalances(EncapsulateUser.encapsulation(jsonNode));
		MainFacade.instance.SendNotification("consume");
		hailuoNum.text = user.tickets.ToString();
		SignItem signItem = dicSignItems[chooseFillreward.reward_date];
		effectSignItem = signItem;
		_dailyReward = chooseFillreward;
		AllSignRecord record = EncapsulateDailyReward.retrieveAllSignRecord(jsonNode["allSignRecord"]);
		allSignStateChange(record);
		DailySignRecord signRecord = EncapsulateDailyReward.retrieveDailySignRecord(jsonNode["dailySignRecord"]);
		// Unlike today's sign, the record is stored under the filled date and currentSign is left
		// unchanged.
		EncapsulateDailyReward.dailySignRecordDic[chooseFillreward.reward_date] = signRecord;
		EncapsulateUserItems.init(jsonNode);
		boardInfo[1].GetComponent<RewardViewScript>().info.GetComponent<TweenScale>().enabled = true;
	}

	private void callGetFishPanel()
	{
		// rewardStyle is parsed as an index into LevelArrayJson.allTujian, taken from whichever
		// reward view last set _dailyReward.
		string style = LevelArrayJson.allTujian[int.Parse(_dailyReward.rewardStyle)].style;
		UserItems userItems = new UserItems();
		// Type 1 matches the fish type used in ChoosePropScript; the item is built locally with id
		// 0.
		userItems.item_type = 1;
		userItems.item_style = style;
		userItems.id = 0;
		userItems.user_id = user.user_id;
		object[] body = new object[2]
		{
			true,
			userItems
		};
		MainFacade.instance.SendNotification("get_fish_panel", body, "run");
	}

	private void toAllSignReward(GameObject go)
	{
		// Each button must be named with its level number, which also keys dailyAllSignDic.
		currentAllsignLevel = int.Parse(go.name);
		// The reward built for the view carries only type, count and style, with no id or
		// reward_date.
		DailyReward dailyReward = new DailyReward();
		DailyAllSign dailyAllSign = EncapsulateDailyReward.dailyAllSignDic[currentAllsignLevel];
		dailyReward.typeId = dailyAllSign.typeId;
		dailyReward.rewardNum = dailyAllSign.rewardNum;
		dailyReward.rewardStyle = dailyAllSign.rewardStyle;
		boardInfo[2].SetActive(value: true);
		_dailyReward = dailyReward;
		boardInfo[2].GetComponent<RewardViewScript>().init(dailyReward);
	}

	private void getAllSignReward()
	{
		MainFacade.instance.SendNotification("connection_panel", true);
		// currentAllsignLevel comes from the earlier toAllSignReward call.
		HttpResponse.sendByJava("userDatas/getAllSignReward.html", callbackAllSignReward, "userId=" + user.user_id, "rewardLevel=" + currentAllsignLevel);
	}

	private void callbackAllSignReward(string json)
	{
		MainFacade.instance.SendNotification("connection_panel", false);
		if (json.Equals("error"))
		{
			MainFacade.instance.SendNotification("connection_break");
			return;
		}
		JSONNode jsonNode = JSON.Parse(json);
		// The record is read before balances and items are updated, and applied to its button
		// afterwards.
		AllSignRecord record = EncapsulateDailyReward.retrieveAllSignRecord(jsonNode["allSignRecord"]);
		user = ((MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy")).takeBalances(EncapsulateUser.encapsulation(jsonNode));
		MainFacade.instance.SendNotification("consume");
		hailuoNum.text = user.tickets.ToString();
		EncapsulateUserItems.init(jsonNode);
		allSignStateChange(record);
		MainFacade.instance.SendNotification("out_panel", I18N.text(1161));
		boardInfo[2].SetActive(value: false);
	}

	private void allSignStateChange(AllSignRecord allSignRecord)
	{
		AllSignRewardBtn allSignRewardBtn = allSignRewardBtns[allSignRecord.rewardLevel];
		// A state above 0 makes the button green and claimable, below 0 greys it and disables the
		// collider, and 0 leaves it unchanged.
		if (allSignRecord.state > 0)
		{
			allSignRewardBtn.background.spriteName = "u_btnMainGreen_default";
			allSignRewardBtn.info.text = I18N.text(1229);
			allSignRewardBtn.GetComponent<BoxCollider>().enabled = true;
		}
		else if (allSignRecord.state < 0)
		{
			allSignRewardBtn.background.spriteName = "u_btnMain_disabled";
			allSignRewardBtn.info.text = I18N.text(1227);
			allSignRewardBtn.GetComponent<BoxCollider>().enabled = false;
		}
	}
}
