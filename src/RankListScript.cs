/*
 * Shows a paged score leaderboard and the player's own row. Start reads the user from the data
 * proxy, fills the own row and requests page 1. The reply goes to rankInfo, which sorts the users,
 * builds a fresh grid in toRank, and then stores the player's rank in PlayerPrefs, GameMain and
 * the Weibo component. The page and tab handlers destroy the current grid and request again after
 * 0.3 seconds. Each handler cancels any pending request first, so quick clicks send one request.
 * currentPage and mineRank are shared between the request, the row numbering and the own-row
 * display.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RankListScript : MonoBehaviour
{

	public GameObject playerClone1;

	private GameObject currentGrid;

	public GameObject playerGridClone;

	public GameObject[] topImgs;

	private int topIndex = 0;

	private int currentPage = 1;

	private int firstPage = 7;

	private int onePageCount = 10;

	private int pageCount = 1;

	private rankType currentType = rankType.score;

	private enum rankType
	{
		length, score
	}

	public MineInfo mineInfo;

	public GameObject oneTimes;

	private int mineRank = 0;

	private int iLength = 0;

	private User playerMine;

	private User user;

	public GameObject nonConnect;


	/// <summary>
	/// Comparer for List.Sort that puts higher scores first: for scores 50 and 80 it returns 1, so
	/// 80 comes before 50.
	/// </summary>
	public int scoresList(UserFriend player1, UserFriend player2)
	{
		if (player1.scores <= player2.scores)
		{
			return 1;
		}
		return -1;
	}

	public int lengthList(User player1, User player2)
	{
		return -1;
	}

	void Awake()
	{
		topImgs [0].SetActive (true);
	}

	void Start()
	{
		// user must be set before mineList and the request, since both read it.
		user = ((MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy")).user;	
		mineList();
		delayScoresList();
	}

	/// <summary>
	/// Asks the server for currentPage of the list; rankInfo fills it. The distance tab asks for the
	/// same list, as the game keeps no distance.
	/// </summary>
	private void delayScoresList()
	{
		HttpResponse.sendByJava(RemoteType.GET_RANK, rankInfo, "userId=" + user.user_id, "page=" + currentPage);
	}

	private void delayDistanceList()
	{
		delayScoresList();
	}

	private void rankInfo(string json)
	{
		// On a "continue" reply the own row is hidden and the offline notice shown; no grid is
		// built and mineRank keeps its value.
		if (json.Equals("continue"))
		{
			mineInfo.gameObject.SetActive(false);
			nonConnect.SetActive(true);
			return;
		}
		MainFacade.instance.SendNotification("connection_panel",false);
		List<UserFriend> users = EncapsulateUser.getFriendUser(SimpleJSON.JSON.Parse(json)["users"]);
		// Sorting must come before toRank, because toRank numbers rows by list position.
		users.Sort(scoresList);
		toRank(users, currentType);
		// mineRank holds the rank toRank has just found (or the last one, when this page lacks the own
		// row). A rank above 100 is shown as "99+".
		string topScores = mineRank > 100 ? "99+" : mineRank + "";
		PlayerPrefs.SetString("rank", topScores);
		GameMain.tileRank = topScores;
		GameMain.weibo.GetComponent<Weibo>().setTileRank(topScores);
		string name = EncapsulateUser.Unicode2Chinese(PlayerPrefs.GetString("name"));
			mineList();
	}

	/// <summary>
	/// Only the score tab fills the own row; the length tab leaves it as it was. Before the first
	/// reply mineRank is 0, so the rank shows "0". A score of 0 activates oneTimes instead of the
	/// score label, although the label text is still set.
	/// </summary>
	private void mineList()
	{
		switch (currentType)
		{
			case rankType.length:
				break;
			case rankType.score:
				if (mineRank > 100)
				{
					mineInfo.rank.text = "99+";
				}else{
					mineInfo.rank.text = mineRank+"";
				}
				mineInfo.name.text = EncapsulateUser.Unicode2Chinese(user.nickname);
				mineInfo.score.text = user.scores+"";
				if (user.scores == 0)
				{
					oneTimes.SetActive(true);
				}else{
					mineInfo.score.gameObject.SetActive(true);
				}
				break;
			default:
				break;
		}
	}

	private void toRank(List<UserFriend> list, rankType type)
	{
		// Each page clones the template grid as a sibling at the same position; the handlers below
		// destroy it before the next one is built.
		currentGrid = NGUITools.AddChild (playerGridClone.transform.parent.gameObject, playerGridClone);
		currentGrid.transform.localPosition = playerGridClone.transform.localPosition;
		for (var i = 0; i < list.Count; i++)
		{
			var row = NGUITools.AddChild (currentGrid, playerClone1);
			
			var playerInfo = row.GetComponent<PlayerInfo>();

			// The label is filled for every row, but the top three ranks hide it and show a crown
			// instead. Rows are numbered across pages.
			int rank = (currentPage - 1) * onePageCount + i + 1;
			playerInfo.rank.GetComponent<UILabel>().text = rank+"";

			// Example: on page 2 the first row is (2-1)*10+0+1 = 11, so crowns appear only on page
			// 1.
			switch (rank)
			{
			case 1:
				playerInfo.crown.spriteName = "u_crown_gold";
				playerInfo.crown.MakePixelPerfect();
				playerInfo.crown.gameObject.SetActive(true);
				playerInfo.rank.SetActive(false);
				break;
			case 2:
				playerInfo.crown.spriteName = "u_crown_silver";
				playerInfo.crown.MakePixelPerfect();
				playerInfo.crown.gameObject.SetActive(true);
				playerInfo.rank.SetActive(false);
				break;
			case 3:
				playerInfo.crown.spriteName = "u_crown_copper";
				playerInfo.crown.MakePixelPerfect();
				playerInfo.crown.gameObject.SetActive(true);
				playerInfo.rank.SetActive(false);
				break;
			}

			// An empty nickname falls back to a localized placeholder, except on the own row, which
			// always updates mineRank.
			if (list[i].nickname.Equals("") && !list[i].user_id.Equals(user.user_id))
			{
				playerInfo.playerName.text = I18N.text(1258);
			}else if (list[i].user_id.Equals(user.user_id))
			{
				mineRank = rank;
				playerInfo.playerName.text = EncapsulateUser.Unicode2Chinese(user.nickname);
			}else
			{
				playerInfo.playerName.text = EncapsulateUser.Unicode2Chinese(list[i].nickname);
			}

			recordType(playerInfo,list[i],type);
			
			// Names are padded to six digits, e.g. row 7 becomes "000007" and row 12 "000012", so
			// sorting the names as text keeps row order.
			row.name = paddingZero(6-i.ToString().Length)+i.ToString();
			
			row.SetActive(true);
		}
		// Asks the UIGrid to lay out the newly added rows.
		currentGrid.GetComponent<UIGrid>().repositionNow=true;
	}

	/// <summary>
	/// Only the score tab writes a value into the row; the length tab leaves the score label as
	/// cloned.
	/// </summary>
	private void recordType(PlayerInfo playerinfo, UserFriend friend, rankType type)
	{
		switch (type)
		{
		case rankType.length:
			break;
		case rankType.score:
			playerinfo.scores.text = friend.scores+"";
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Decrements the page, drops the grid and schedules the request for the current tab in 0.3
	/// seconds; cancelling first means several clicks inside that time send one request, for the
	/// final page.
	/// </summary>
	private void leftButton()
	{
		currentPage--;
		Destroy(currentGrid);
		if (currentType == rankType.score)
		{
			CancelInvoke("delayScoresList");
			Invoke("delayScoresList",0.3f);
		}else if (currentType == rankType.length)
		{
			CancelInvoke("delayDistanceList");
			Invoke("delayDistanceList",0.3f);
		}
	}

	/// <summary>
	/// Same as leftButton, one page forward.
	/// </summary>
	private void rightButton()
	{
		currentPage++;
		Destroy(currentGrid);
		if (currentType == rankType.score)
		{
			CancelInvoke("delayScoresList");
			Invoke("delayScoresList",0.3f);
		}else if (currentType == rankType.length)
		{
			CancelInvoke("delayDistanceList");
			Invoke("delayDistanceList",0.3f);
		}
	}
	
	/// <summary>
	/// Returns length zeros; zero or a negative length gives an empty string.
	/// </summary>
	private string paddingZero(int length)
	{
		var zeroString = "";
		for (var i = 0; i < length; i++)
		{
			zeroString += "0";
		}
		return zeroString;
	}
	
	/// <summary>
	/// Switching tabs restarts at page 1 and cancels a pending request for the other tab before
	/// scheduling this one.
	/// </summary>
	private void distanceList()
	{
		currentType = rankType.length;
		currentPage = 1;
		Destroy(currentGrid);
		mineList();
		CancelInvoke("delayScoresList");
		Invoke("delayDistanceList",0.3f);
	}
	
	private void scoreList()
	{
		currentType = rankType.score;
		currentPage = 1;
		Destroy(currentGrid);
		mineList();
		CancelInvoke("delayDistanceList");
		Invoke("delayScoresList",0.3f);
	}

	private void close()
	{
		MainFacade.instance.SendNotification("rank_list",false);
	}

	/// <summary>
	/// Lowercase, so Unity does not call it as Start; it turns on the limited game mode and asks to
	/// spend the endless-mode strength.
	/// </summary>
	private void start()
	{
		GameData.gameModelLimit = true;
		MainFacade.instance.SendNotification ("use_strength", GameData.endless_str);
	}

	public void editName()
	{
		MainFacade.instance.SendNotification("input_nickname_panel", true);
	}
}
