/*
 * Runs the play field: it spawns star formations, boss-fired stars, stones, milestone rows and
 * reward items as children of fishParentTran, and it reacts to named PureMVC notifications through
 * receiveNotice. In level mode, Start builds every formation of the current level up front as an
 * inactive container in listFishDatas, and each "item_stage_change" notice reveals the next one
 * through cacheStarCreate. In limit mode, limitStage instead picks a group on each step from a
 * 50-step schedule indexed by moveRows. State is shared through static fields of GameData,
 * BuffData, BossData and CameraData. Timers are started and stopped through Invoke and
 * CancelInvoke by method-name strings, so renaming those methods silently breaks the timers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System;
using PureMVC.Interfaces;

public class GamePlayScript : MonoBehaviour, IPanel
{
	/// <summary>
	/// Notice names this panel handles; filled in Awake and returned by noticeList.
	/// </summary>
	private IList<string> list = new List<string>();
	static public Dictionary<string, GameObject> senceDic = new Dictionary<string, GameObject>();
	public GameObject[] fishTemp;
	public GameObject startGameEffect;
	int refreshFishNum = 1;
	public GameObject fishParentTran;
	float[] columns = new float[] { -290, -145, 0, 145, 290 };
	int currentStage;
	public static float star_rows = 0;
	public GameObject boss1;
	public GameObject boss2;
	public GameObject bossSprite;
	public GameObject boss2Sprite;
	GameObject boss1Effect;
	GameObject boss2Effect;
	float bossTime;
	float bossShoot = 0.2f;
	float boss2Shoot = 1f;
	float boss2MaxShootSpeed = 0.6f;
	float deltaY = 200f;
	int remainColumn = 5;
	List<User> listPlayerLength = new List<User>();
	List<int> diffStarCtrl = new List<int>();
	int[] starsStyle = new int[] { 1, 2, 3, 4, 5 };
	string bossStarType;
	int gameLevel = 20;
	int otherStarNum;
	int filledStarNum;
	bool bossStarAllCombo = true;
	public static int styleI;
	int needNum;
	public GameObject milestone;
	public GameObject levelCompleteObj;
	BubbleCtrl bubbleCtrl;
	public static bool enterMilestone = false;
	public BubbleView bubbleView;
	public GameObject dropObj;
	public GameObject initBg;
	public Transform bubblesParent;
	public GameObject newPlayerBubble;
	public PauseGo pauseGo;
	List<GameObject> listFishDatas = new List<GameObject>();
	int numCtrl = 1;
	/// <summary>
	/// Fixed once, when the component is created, using integer division. For example, moveDistance
	/// 350 gives 5 + 3 = 8 rows; getMilestone uses this value.
	/// </summary>
	int starRowNums = 5 + InGameStatisScript.moveDistance / 100;
	/// <summary>
	/// Row count for the milestoneBlock grid; the 50-cell array there holds exactly 5 columns times
	/// 10 rows.
	/// </summary>
	int block1RowNums = 10;
	/// <summary>
	/// Horizontal offsets, one picked at random, used when frightenItem pushes items off screen.
	/// </summary>
	float[] flyPoint = new float[] { -2f, 2f };
	int lengthRatio = 5;
	/// <summary>
	/// Per-group heights: set to each formation's scaled length in level mode and to {700, 500} in
	/// limit mode.
	/// </summary>
	public static float[] moveIndexs;
	/// <summary>
	/// Counts groups built by starCreatePub; limitStage uses it modulo 50 as its schedule step and
	/// to count completed cycles.
	/// </summary>
	int moveRows = 0;
	AudioClip dian_ac;

	/// <summary>
	/// Places a fishTemp[4] marker by turning the screen point (360 * xPercent, 700 * yPercent -
	/// 200) into a world position.
	/// </summary>
	void counterCreate(int num)
	{
		GameObject counter = NGUITools.AddChild(fishParentTran, fishTemp[4]);
		counter.name = "Counter" + num;
		Vector3 pos = GameMain.currentCamera.ScreenToWorldPoint(new Vector3(360 * FitScreen.xPercent, 700 * FitScreen.yPercent - 200, 0));
		counter.transform.position = pos;
		counter.SetActive(true);
	}

	/// <summary>
	/// End-of-level marker; starCreate() adds it last to listFishDatas, and cacheStarCreate relies
	/// on it being the final entry.
	/// </summary>
	GameObject completeStateCreate()
	{
		GameObject counterObj = NGUITools.AddChild(fishParentTran, fishTemp[4]);
		counterObj.name = "completeLevel";
		counterObj.transform.localPosition = new Vector3(0, 350, 0);
		GroupMoves groupMove = counterObj.AddComponent<GroupMoves>();
		groupMove.levelLength = GameData.levelLength;
		return counterObj;
	}

	void starCreate(int level)
	{
		// limitFishsDic holds comma-separated group ids for each key; one id is picked uniformly.
		// For example, "g_1,g_7" yields either group. A missing key makes the dictionary indexer
		// throw.
		string[] groupIds = LevelArrayJson.limitFishsDic[level].Split(',');

		List<FishData> listFishData = LevelArrayJson.fishsDic[groupIds[UnityEngine.Random.Range(0, groupIds.Length)]];
		starCreatePub(listFishData);
	}

	void starCreate(string groupId)
	{
		List<FishData> listFishData = LevelArrayJson.fishsDic[groupId];
		starCreatePub(listFishData);
	}

	/// <summary>
	/// Builds one inactive container at local (-360, 700) and fills it with copies of the given
	/// FishData. Each copy keeps only the first anchor and gets a fresh FishData, so the shared
	/// LevelArrayJson entries are not changed. The container is activated only after all children
	/// exist and its GroupMoves length is set.
	/// </summary>
	void starCreatePub(List<FishData> fish_arr)
	{
		float minHeight = 0;
		// Height is measured from 0 up to the largest _StartY; an empty list throws here at index
		// 0.
		float maxHeight = fish_arr[0]._StartY;
		GameObject level1 = new GameObject("Level-limit");
		level1.layer = LayerMask.NameToLayer("2D");
		level1.transform.parent = fishParentTran.transform;
		level1.transform.localScale = Vector3.one;
		Vector3 ve = new Vector3(-360, 700, 0);
		level1.transform.localPosition = ve;
		level1.SetActive(false);
		foreach (FishData fd in fish_arr)
		{
			FishData tempFd = new FishData();
			if (maxHeight < fd._StartY)
			{
				maxHeight = fd._StartY;
			}
			tempFd._Id = fd._Id;
			tempFd._NextFishId = "test2";
			tempFd._Style = fd._Style;
			tempFd._MoveState = fd._MoveState;
			tempFd._Speed = fd._Speed;
			tempFd.isFlow = fd.isFlow;
			GameObject item;
			// The prefab is chosen by style prefix: "k_" with "static" uses fishTemp[0], any other
			// "k_" uses fishTemp[1], "i_" uses fishTemp[5], and everything else uses fishTemp[2].
			if (tempFd._Style.StartsWith("k_"))
			{
				if (fd._MoveState.Equals("static"))
				{
					item = NGUITools.AddChild(level1, fishTemp[0]);
				}
				else
				{
					item = NGUITools.AddChild(level1, fishTemp[1]);
				}
			}
			else if (tempFd._Style.StartsWith("i_"))
			{//发光的
				item = NGUITools.AddChild(level1, fishTemp[5]);
			}
			else
			{
				item = NGUITools.AddChild(level1, fishTemp[2]);
				int temp = WaveBackground.starStyle;
				// The style is rewritten with a random row; the int Random.Range(1, 6) returns 1
				// to 5. For example, with starStyle 3 the style becomes "r_r4_c3".
				tempFd._Style = "r_r" + UnityEngine.Random.Range(1, 6) + "_c" + temp;
			}

			float posy = fd._StartY;
			tempFd._StartY = posy;
			float posx = fd._StartX;
			tempFd._StartX = posx;
			print(fd._Id + ":" + fd._StartX);
			List<Vector2> values = new List<Vector2>();
			Vector2 tempVa = new Vector2(fd._Anthors[0].x, fd._Anthors[0].y);
			values.Add(tempVa);
			tempFd._Anthors = values;
			item.name = tempFd._Id;
			item.GetComponent<ItemCtrl>().fishData = tempFd;
			item.transform.localScale = new Vector3(fd.size, fd.size, fd.size);
			item.SetActive(true);

		}
		// For example, if the highest _StartY is 400, levelLength becomes 400 plus ITEM_STAGE[1].
		// Unlike level mode, this value is not scaled by FitScreen.yPercent.
		float high = (maxHeight - minHeight) + (ViewConstants.ITEM_STAGE[1]);
		GroupMoves groupMove = level1.AddComponent<GroupMoves>();
		groupMove.levelLength = high;
		level1.SetActive(true);
		// Each built group advances the limitStage schedule by one step.
		moveRows++;
	}
	void levelIsOver()
	{
		MainFacade.instance.SendNotification("game_over_level");
	}

	/// <summary>
	/// Level mode: builds one hidden container named Level1, Level2 and so on for each group id in
	/// levelsDic[currentGameLevel]. Each container's GroupMoves is tagged with its index, so
	/// listFishDatas ends up as the groups followed by the completion marker, and its count is the
	/// group count plus one.
	/// </summary>
	void starCreate()
	{
		List<string> listLevels = LevelArrayJson.levelsDic[GameData.currentGameLevel];
		moveIndexs = new float[listLevels.Count];
		print(GameData.currentGameLevel + "level-" + listLevels.Count);
		for (int index = 0; index < listLevels.Count; index++)
		{
			string level = listLevels[index];

			List<FishData> fish_arr = LevelArrayJson.fishsDic[level];
			float minHeight = 0;
			float maxHeight = fish_arr[0]._StartY;
			GameObject level1 = new GameObject("Level" + (index + 1));
			level1.layer = LayerMask.NameToLayer("2D");
			level1.transform.parent = fishParentTran.transform;
			level1.transform.localScale = Vector3.one;
			Vector3 ve = new Vector3(-360, 700, 0);
			level1.transform.localPosition = ve;
			level1.SetActive(false);
			GroupMoves groupMove = level1.AddComponent<GroupMoves>();
			// groupNumber indexes GameData.currentFormation and currentEatNum in cacheStarCreate.
			groupMove.groupNumber = index;
			foreach (FishData fd in fish_arr)
			{
				FishData tempFd = new FishData();
				tempFd.groups = index;
				if (maxHeight < fd._StartY)
				{
					maxHeight = fd._StartY;
				}
				tempFd._Id = fd._Id;
				tempFd._NextFishId = "test2";
				tempFd._Style = fd._Style;
				tempFd._MoveState = fd._MoveState;
				tempFd._Speed = fd._Speed;
				tempFd.isFlow = fd.isFlow;
				GameObject item;
				if (tempFd._Style.StartsWith("k_"))
				{
					if (fd._MoveState.Equals("static"))
					{
						item = NGUITools.AddChild(level1, fishTemp[0]);
					}
					else
					{
						item = NGUITools.AddChild(level1, fishTemp[1]);
					}
				}
				else if (tempFd._Style.StartsWith("i_"))
				{//发光的
					item = NGUITools.AddChild(level1, fishTemp[5]);
					// Any "i_" item marks the whole group as holding a reward; cacheStarCreate
					// turns this into GameData.hasBox for the last group.
					groupMove.hasReward = true;
				}
				else
				{
					item = NGUITools.AddChild(level1, fishTemp[2]);
					int temp = WaveBackground.starStyle;
					tempFd._Style = "r_r" + UnityEngine.Random.Range(1, 6) + "_c" + temp;
					// Only items that take the random "r_" style are counted, not "k_" or "i_"
					// ones; the count becomes the group's entry in GameData.currentFormation.
					groupMove.itemCount++;
				}

				float posy = fd._StartY;
				tempFd._StartY = posy;
				float posx = fd._StartX;
				tempFd._StartX = posx;
				List<Vector2> values = new List<Vector2>();
				Vector2 tempVa = new Vector2(fd._Anthors[0].x, fd._Anthors[0].y);
				values.Add(tempVa);
				tempFd._Anthors = values;
				item.name = tempFd._Id;
				item.GetComponent<ItemCtrl>().fishData = tempFd;
				item.transform.localScale = new Vector3(fd.size, fd.size, fd.size);
				item.SetActive(true);
			}

			// For example, with a highest _StartY of 600 and yPercent 1.5, the length is (600 +
			// ITEM_STAGE[0]) * 1.5, stored both in moveIndexs and in the group's GroupMoves.
			float high = (maxHeight - minHeight) + (ViewConstants.ITEM_STAGE[0]);
			high = high * FitScreen.yPercent;
			moveIndexs[index] = high;
			groupMove.levelLength = high;
			listFishDatas.Add(level1);
		}
		GameObject go = completeStateCreate();
		listFishDatas.Add(go);
	}
	int cacheRow = 0;
	int startTemp;
	bool tempReverse;
	/// <summary>
	/// Reveals listFishDatas[cacheRow], records its item count as the group's target with zero
	/// eaten, and then advances cacheRow by one.
	/// </summary>
	void cacheStarCreate()
	{
		GameObject group = listFishDatas[cacheRow];
		GroupMoves groupMove = group.GetComponent<GroupMoves>();
		GameData.currentFormation[groupMove.groupNumber] = groupMove.itemCount;
		GameData.currentEatNum[groupMove.groupNumber] = 0;
		group.SetActive(true);
		cacheRow++;
		// When only the completion marker is left, the group just shown is the last one. For
		// example, with 3 groups the count is 4: the third call shows index 2, cacheRow becomes 3,
		// and lastFormationGroup is set to 2.
		if (cacheRow == listFishDatas.Count - 1)
		{
			GameData.lastFormation = true;
			GameData.lastFormationGroup = cacheRow - 1;
			GameData.currentFormation[cacheRow - 1] = groupMove.itemCount;
			GameData.currentEatNum[cacheRow - 1] = 0;
			if (groupMove.hasReward)
			{
				GameData.hasBox = true;
			}
		}

	}

	/// <summary>
	/// Called repeatedly by InvokeRepeating. bossTime grows by bossShoot on each call, so it
	/// approximates elapsed time, and reaching BuffData.bossTime sends "boss_leave" with body 1.
	/// The receiveNotice handler resets bossTime to 0.
	/// </summary>
	void CreateItemByBoss()
	{
		bossTime = bossTime + bossShoot;
		if (bossTime >= BuffData.bossTime)
		{
			MainFacade.instance.SendNotification("boss_leave", 1);
		}
		FishData fishData = new FishData();
		// level is set to 2, so the style comes from the "r_r" branch, and fishTemp[2] is the
		// prefab used.
		int level = 2; //0：静止的星星；1,2 链接性星星集合
		int randomMode = UnityEngine.Random.Range(0, 20);
		int temp = WaveBackground.starStyle;
		if (level == 0)
		{//(1,2) k
			if (temp == 2 || temp == 3)
			{
				temp = 1;
			}
			fishData._Style = "k_k1_c" + temp;
		}
		else if (level == 2)
		{
			if (temp == 2)
			{
				temp = 1;
			}
			// styleI is the star row index set in Start or limitStage, and colour 2 is mapped to
			// 1. For example, styleI 3 and starStyle 2 give "r_r3_c1".
			fishData._Style = "r_r" + styleI + "_c" + temp;
		}
		else if (level == 1)
		{
			if (temp == 2)
			{
				fishData._Style = "k_k2_c" + WaveBackground.starStyle;
			}
			else
			{
				fishData._Style = "k_k2_c" + temp;
			}
		}

		fishData._Id = "boss";
		fishData._NextFishId = "boss";

		GameObject item = NGUITools.AddChild(fishParentTran, fishTemp[level]);
		// The boss sprite's local position is treated as a screen point and scaled. _StartX is
		// then shifted by half the scaled standard width, and _StartY is flipped and lowered by a
		// third of the screen height.
		Vector3 pos = GameMain.currentCamera.ScreenToWorldPoint(bossSprite.transform.localPosition);
		item.transform.position = new Vector3(pos.x * FitScreen.xPercent, pos.y * FitScreen.yPercent, 1);
		float posx = (item.transform.localPosition.x + StageConstant.STANDARD_WIDTH * FitScreen.xPercent / 2);
		fishData._StartX = posx;
		float posy = -(item.transform.localPosition.y) - (UnityEngine.Screen.height / 3f) * FitScreen.yPercent;
		fishData._StartY = posy;

		// randomMode ranges from 0 to 19: values 1 to 5 (25%) move straight toward x = ±360,
		// values 15 to 17 (15%) circle, and the remaining 60% stay static.
		if (randomMode == 1 || randomMode == 2 || randomMode == 3 || randomMode == 4 || randomMode == 5)
		{
			fishData._MoveState = "straight";
			fishData._Speed = 1;
			List<Vector2> va = new List<Vector2>();
			int rdX = (UnityEngine.Random.Range(0, 2));

			if (rdX == 0)
			{
				Vector2 vaXY = new Vector2(360, -fishData._StartY - 200);
				va.Add(vaXY);
			}
			else
			{
				Vector2 vaXY = new Vector2(-360, -fishData._StartY - 200);
				va.Add(vaXY);
			}
			fishData._Anthors = va;
		}
		else if (randomMode == 15 || randomMode == 16 || randomMode == 17)
		{
			fishData._MoveState = "circle";
			fishData._Speed = 1;
			List<Vector2> va = new List<Vector2>();
			Vector2 vaXY = new Vector2(StageConstant.STANDARD_WIDTH / 2, -150);
			va.Add(vaXY);
			fishData._Anthors = va;
		}
		else
		{
			fishData._MoveState = "static";
		}
		item.name = fishData._Id;
		item.GetComponent<ItemCtrl>().fishData = fishData;
		item.SetActive(true);
	}
	/// <summary>
	/// Same timing and spawn point as CreateItemByBoss, but with boss2Shoot as the step and a fixed
	/// "k_k1_c1" star from fishTemp[0], scaled up 1.5 times.
	/// </summary>
	void CreateItemByBoss2()
	{
		bossTime = bossTime + boss2Shoot;
		if (bossTime >= BuffData.bossTime)
		{
			MainFacade.instance.SendNotification("boss_leave", 1);
		}
		FishData fishData = new FishData();
		int level = 0; //0：静止的星星；1,2 链接性星星集合
		int randomMode = UnityEngine.Random.Range(0, gameLevel);
		fishData._Style = "k_k1_c1";
		fishData._Id = "boss";
		fishData._NextFishId = "boss";

		GameObject item = NGUITools.AddChild(fishParentTran, fishTemp[level]);
		Vector3 pos = GameMain.currentCamera.ScreenToWorldPoint(bossSprite.transform.localPosition);
		item.transform.position = new Vector3(pos.x * FitScreen.xPercent, pos.y * FitScreen.yPercent, 1);
		float posx = (item.transform.localPosition.x + StageConstant.STANDARD_WIDTH * FitScreen.xPercent / 2);
		fishData._StartX = posx;
		float posy = -(item.transform.localPosition.y) - (UnityEngine.Screen.height / 3f) * FitScreen.yPercent;
		fishData._StartY = posy;
		// With gameLevel 20, randomMode is 0 to 19, so values 0 to 8 (45%) fly along a line at
		// speed 500 toward x = ±360; the rest stay static.
		if (randomMode <= 8)
		{
			fishData._MoveState = "line";
			fishData._Speed = 500;
			List<Vector2> va = new List<Vector2>();
			int rdX = (UnityEngine.Random.Range(0, 2));

			if (rdX == 0)
			{
				Vector2 vaXY = new Vector2(360, -fishData._StartY);
				va.Add(vaXY);
			}
			else
			{
				Vector2 vaXY = new Vector2(-360, -fishData._StartY);
				va.Add(vaXY);
			}
			fishData._Anthors = va;
		}
		else
		{
			fishData._MoveState = "static";
		}
		item.name = fishData._Id;
		item.transform.localScale = item.transform.localScale * 1.5f;
		item.GetComponent<ItemCtrl>().fishData = fishData;
		item.SetActive(true);
	}
	void addRainbow()
	{
		GameObject rainbowObj = NGUITools.AddChild(fishParentTran, milestone);
		// The label shows the next hundred metres: moveDistance 250 gives 250 / 100 + 1 = 3, shown
		// as "300M".
		rainbowObj.transform.position = GameMain.currentCamera.ScreenToWorldPoint(new Vector3(UnityEngine.Screen.width / 2f, 4800 * FitScreen.yPercent, 0));
		rainbowObj.transform.Find("Label").GetComponent<UILabel>().text = (InGameStatisScript.moveDistance / 100 + 1) + "00M";
		rainbowObj.SetActive(true);
	}

	void addLevelComplete()
	{
		GameObject completeObj = NGUITools.AddChild(fishParentTran, levelCompleteObj);
		completeObj.transform.localPosition = new Vector3(0, 700, 0);
		GroupMoves groupMove = completeObj.AddComponent<GroupMoves>();
		groupMove.levelLength = GameData.levelLength;
		completeObj.SetActive(true);

	}

	/// <summary>
	/// Starts from the same screen point as counterCreate, then is raised by (starRowNums + 1) *
	/// deltaY. For example, starRowNums 5 gives 6 * 200 = 1200 local units.
	/// </summary>
	void getMilestone()
	{
		GameObject endObj = NGUITools.AddChild(fishParentTran, fishTemp[4]);
		endObj.name = "rainbowEnd";
		Vector3 pos = GameMain.currentCamera.ScreenToWorldPoint(new Vector3(360 * FitScreen.xPercent, 700 * FitScreen.yPercent - 200, 0));
		endObj.transform.position = pos;
		endObj.transform.localPosition = new Vector3(endObj.transform.localPosition.x, endObj.transform.localPosition.y + ((starRowNums + 1) * deltaY), 0);
		endObj.SetActive(true);
	}

	/// <summary>
	/// Random walk over a 5-column grid of block1RowNums rows, stored row-major as row * 5 +
	/// column. Each row marks the current column. On even rows, a shift from {-2, -1, 1, 2} is
	/// applied when it stays within columns 0 to 4, marking every cell stepped through in that same
	/// row. Every marked cell index is then passed to starCreate(int), so limitFishsDic needs keys
	/// 0 to 49.
	/// </summary>
	void milestoneBlock()
	{
		int ariseColumns = UnityEngine.Random.Range(0, 5);
		int row = 0;
		int[] total5x50 = new int[50];
		int[] choose = { -2, -1, 1, 2 };
		List<int> shifts = new List<int>();
		shifts.AddRange(choose);
		int times = 0;
		while (row < block1RowNums)
		{
			total5x50[ariseColumns + row * 5] = 1;
			int shift = shifts[UnityEngine.Random.Range(0, shifts.Count)];
			// times always equals row here, so shifts happen only on rows 0, 2, 4 and so on. For
			// example, start column 2 with shift -2 on row 0 marks cells 2, 1 and 0, and row 1
			// then marks cell 5.
			if (ariseColumns + shift >= 0 && ariseColumns + shift < 5 && times % 2 == 0)
			{
				int spanCount = shift > 0 ? shift : -shift;
				if (shift < 0)
				{
					for (int index = 0; index < spanCount; index++)
					{
						ariseColumns--;
						total5x50[ariseColumns + row * 5] = 1;
					}
				}
				else
				{
					for (int index = 0; index < spanCount; index++)
					{
						ariseColumns++;
						total5x50[ariseColumns + row * 5] = 1;
					}
				}
			}
			times++;
			row++;
		}
		for (int index = 0; index < total5x50.Length; index++)
		{
			if (total5x50[index] == 1)
			{
				starCreate(index);
			}
		}
	}

	/// <summary>
	/// Clones dropObj next to the original as a warning marker near the top edge (screen y
	/// STANDARD_HEIGHT * yPercent - 76) at local x placeX. It builds a large stone that falls
	/// straight to (placeX, -1000) at speed 1000. The stone is not activated here; it is handed to
	/// the marker's DropStone.
	/// </summary>
	void dropStone(float placeX)
	{
		GameObject marker = NGUITools.AddChild(dropObj.transform.parent.gameObject, dropObj);
		Vector3 posObj = GameMain.currentCamera.ScreenToWorldPoint(new Vector3(0, StageConstant.STANDARD_HEIGHT * FitScreen.yPercent - 76, 0));
		marker.transform.position = posObj;
		Vector3 dropPos = marker.transform.localPosition;
		marker.transform.localPosition = new Vector3(placeX, dropPos.y, 0);
		FishData fishData = new FishData();
		fishData._Id = "stone";
		fishData._NextFishId = "test2";
		fishData._Style = "k_k1_c1";
		fishData._StartX = placeX;
		fishData._MoveState = "straight";
		fishData._Speed = 1000;
		List<Vector2> va = new List<Vector2>();
		Vector2 vaXY = new Vector2(placeX, -1000);
		va.Add(vaXY);
		fishData._Anthors = va;
		GameObject item;
		item = NGUITools.AddChild(fishParentTran, fishTemp[1]);
		item.name = fishData._Id;
		item.GetComponent<ItemCtrl>().fishData = fishData;
		item.transform.localScale = item.transform.localScale * 1.7f;
		DropStone dropSt = marker.GetComponent<DropStone>();
		dropSt.dropStone = item;
		marker.SetActive(true);
	}
	/// <summary>
	/// Mirror of dropStone: the marker sits near the bottom edge (screen y 76), and the stone uses
	/// "line" movement with speed -1800 and anchor (0, 1000).
	/// </summary>
	void upStone(float placeX)
	{
		GameObject marker = NGUITools.AddChild(dropObj.transform.parent.gameObject, dropObj);
		Vector3 posObj = GameMain.currentCamera.ScreenToWorldPoint(new Vector3(0, 76, 0));
		marker.transform.position = posObj;
		Vector3 dropPos = marker.transform.localPosition;
		marker.transform.localPosition = new Vector3(placeX, dropPos.y, 0);
		FishData fishData = new FishData();
		fishData._Id = "stone";
		fishData._NextFishId = "test2";
		fishData._Style = "k_k1_c1";
		fishData._StartX = placeX;
		fishData._MoveState = "line";
		fishData._Speed = -1800;
		List<Vector2> va = new List<Vector2>();
		Vector2 vaXY = new Vector2(0, 1000);
		va.Add(vaXY);
		fishData._Anthors = va;
		GameObject item;
		item = NGUITools.AddChild(fishParentTran, fishTemp[1]);
		item.name = fishData._Id;
		item.GetComponent<ItemCtrl>().fishData = fishData;
		item.transform.localScale = item.transform.localScale * 1.7f;
		DropStone dropSt = marker.GetComponent<DropStone>();
		dropSt.dropStone = item;
		marker.SetActive(true);
	}
	/// <summary>
	/// Reward item from fishTemp[6] that slides along y = 700 from x = -290 to 290 at speed 1000,
	/// with a GroupMoves length of 2400. The style is the given prefix plus "_c1", for example
	/// "i_i50_c1".
	/// </summary>
	void woodRewardCreate(string rewardStyle)
	{
		FishData fishData = new FishData();
		fishData._Id = "woodReward";
		fishData._NextFishId = "bb";
		fishData._Style = rewardStyle + "_c1";
		fishData._StartX = -290;
		fishData._StartY = 700;
		fishData._MoveState = "line";
		fishData._Speed = 1000;
		List<Vector2> va = new List<Vector2>();
		Vector2 vaXY = new Vector2(290, 700);
		va.Add(vaXY);
		fishData._Anthors = va;
		GameObject item;
		item = NGUITools.AddChild(fishParentTran, fishTemp[6]);
		item.name = fishData._Id;
		item.GetComponent<ItemCtrl>().fishData = fishData;
		item.transform.localScale = item.transform.localScale;
		GroupMoves groupMove = item.AddComponent<GroupMoves>();
		groupMove.levelLength = 2400;
		item.SetActive(true);
	}

	void cancelMilestoneBlock()
	{
		// CancelInvoke matches by method name, so this string must stay equal to the
		// milestoneBlock method name.
		CancelInvoke("milestoneBlock");
	}

	/// <summary>
	/// Limit mode picks the next group from the moveRows schedule; level mode reveals the next
	/// prebuilt formation. New players and the "rush_state" buff skip spawning, and because
	/// moveRows is then not advanced, the same step is used on the next call.
	/// </summary>
	void limitStage()
	{
		if (GameData.gameModelLimit)
		{
			// Stars in limit mode take their row style from the last eaten star.
			styleI = GameData.eatedStarStyleI;
			filledStarNum = 0;
			string currentBuff = BuffData.currentBuff;
			if (!GameData.isNewPlayer && !currentBuff.Equals("rush_state"))
			{
				// moveRows % 50 is 0 to 49, and every getGroup call builds one group, which
				// advances moveRows by one. Cases with three arguments go to the stone-dropping
				// overload.
				switch (moveRows % 50)
				{
					case 0:
						getGroup(1, 1);
						break;
					case 1:
						getGroup(1, 1);
						break;
					case 2:
						getGroup(1, 2);
						break;
					case 3:
						getGroup(1, 2);
						break;
					case 4:
						getGroup(1, 2);
						break;

					case 5:
						getGroup(1, 1, 1);
						break;
					case 6:
						getGroup(2, 1);
						break;
					case 7:
						getGroup(2, 2);
						break;
					case 8:
						getGroup(2, 2);
						break;
					case 9:
						getGroup(2,2);
						break;

					case 10:
						getGroup(3, 1);
						break;
					case 11:
						getGroup(1, 1, 1);
						break;
					case 12:
						getGroup(2,2);
						break;
					case 13:
						getGroup(2,2);
						break;
					case 14:
						getGroup(2,2);
						break;

					case 15:
						getGroup(3,1);
						break;
					case 16:
						getGroup(3,1);
						break;
					case 17:
						getGroup(1, 1, 1);
						break;
					case 18:
						getGroup(2,3);
						break;
					case 19:
						getGroup(2,3);
						break;

					case 20:
						getGroup(3,1);
						break;
					case 21:
						getGroup(1, 1, 1);
						break;
					case 22:
						getGroup(3, 2);
						break;
					case 23:
						getGroup(3, 2);
						break;
					case 24:
						getGroup(3,2);
						break;

					case 25:
						getGroup(4,1);
						break;
					case 26:
						getGroup(3,2);
						break;
					case 27:
						getGroup(1, 1, 1);
						break;
					case 28:
						getGroup(3, 1);
						break;
					case 29:
						getGroup(3, 1);
						break;

					case 30:
						getGroup(2,3);
						break;
					case 31:
						getGroup(2, 3);
						break;
					case 32:
						getGroup(2, 3);
						break;
					case 33:
						getGroup(2, 3);
						break;
					case 34:
						getGroup(1, 1, 1);
						break;

					case 35:
						getGroup(2,3);
						break;
					case 36:
						getGroup(3, 2);
						break;
					case 37:
						getGroup(3, 2);
						break;
					case 38:
						getGroup(3, 2);
						break;
					case 39:
						getGroup(4,1);
						break;

					case 40:
						getGroup(1, 1, 1);
						break;
					case 41:
						getGroup(3, 3);
						break;
					case 42:
						getGroup(3, 3);
						break;
					case 43:
						getGroup(4,2);
						break;
					case 44:
						getGroup(4,2);
						break;

					case 45:
						getGroup(5,1);
						break;
					case 46:
						getGroup(1, 1, 1);
						break;
					case 47:
						getGroup(3, 2);
						break;
					case 48:
						getGroup(3, 2);
						break;
					case 49:
						getGroup(3, 2);
						break;


					case 50:
						getGroup(3,3);
						break;
					default:
						getGroup(1, 1, 1);
						break;
				}
			}
		}
		else
		{
			cacheStarCreate();

		}
	}

	/// <summary>
	/// num is replaced by a random 1 to 4 stones. Only level 1 spawns anything: one random group
	/// from the fixed 19 ids, plus that many stones, each in a random one of the five columns.
	/// </summary>
	void getGroup(int level, int num, int choose)
	{
		string[] group_54321_1 = new string[19] { "g_423", "g_424", "g_425", "g_136", "g_141", "g_142", "g_143", "g_144", "g_139", "g_134", "g_135", "g_140", "g_133", "g_137", "g_230", "g_231", "g_60", "g_446", "g_5" };
		int[] stoneColumns = new int[] { -290, -145, 0, 145, 290 };
		num = UnityEngine.Random.Range(1, 5);
		if (level == 1)
		{
			starCreate(group_54321_1[UnityEngine.Random.Range(0, group_54321_1.Length)]);
			for (int index = 0; index < num; index++)
			{
				dropStone(stoneColumns[UnityEngine.Random.Range(0, 5)]);
			}
		}
	}

	/// <summary>
	/// cycles is the number of completed 50-step cycles. The group passed to starCreate is always
	/// level, so level must be a key of LevelArrayJson.limitFishsDic.
	/// </summary>
	void getGroup(int level, int num)
	{
		int result = 0;
		// ran is 0 to 99. For example, moveRows 120 gives cycles 2, and when ran is above 70, num
		// 2 becomes 4.
		int ran = UnityEngine.Random.Range(0, 100);
		int cycles = moveRows / 50;
		if (ran > 70)
		{
			num = cycles + num;
		}
		if (num == 1)
		{
			result = level;
		}
		else if (num == 2)
		{
			if (ran < 50)
			{
				result = level;
			}
			else
			{
				result = level + 1;
			}
		}
		else if (num == 3)
		{
			if (ran < 35)
			{
				result = level;
			}
			else if (ran >= 35 && ran < 70)
			{
				result = level + 1;
			}
			else
			{
				result = level + 2;
			}
		}
		else if (num == 4)
		{
			if (ran < 25)
			{
				result = level;
			}
			else if (ran >= 25 && ran < 50)
			{
				result = level + 1;
			}
			else if (ran >= 50 && ran < 75)
			{
				result = level + 2;
			}
			else
			{
				result = level + 3;
			}
		}
		else if (num == 5)
		{
			if (ran < 20)
			{
				result = level;
			}
			else if (ran >= 20 && ran < 40)
			{
				result = level + 1;
			}
			else if (ran >= 40 && ran < 60)
			{
				result = level + 2;
			}
			else if (ran >= 60 && ran < 80)
			{
				result = level + 3;
			}
			else
			{
				result = level + 4;
			}
		}
		if (ran < 40)
			result += cycles;
		if (result > 5)
			result = 5;
		starCreate(level);
	}

	/// <summary>
	/// Sends every child of fishParentTran except ones named "boss" or "rainbow" drifting up and
	/// sideways. It first disables the first grandchild's SphereCollider, when there is one, so the
	/// departing items can no longer be hit. HitRightScreen is added to each moved child.
	/// </summary>
	void frightenItem()
	{
		for (int a = 0; a < fishParentTran.transform.childCount; a++)
		{
			var tran = fishParentTran.transform.GetChild(a);
			if (tran.name.Equals("boss") || tran.name.Equals("rainbow"))
			{
				continue;
			}
			else
			{
				if (tran.childCount > 0)
				{
					SphereCollider col = tran.GetChild(0).GetComponent<SphereCollider>();
					if (col != null)
					{
						col.enabled = false;
					}
				}
				iTween.MoveBy(tran.gameObject, iTween.Hash("x", flyPoint[UnityEngine.Random.Range(0, 2)], "y", 1f, "easetype", iTween.EaseType.linear, "speed", 4f));
				tran.gameObject.AddComponent<HitRightScreen>();
			}

		}
	}
	/// <summary>
	/// Must run before Start: it caches the sound and both boss Effect children, and fills the
	/// notice names before this panel is passed to MediatorCreate.
	/// </summary>
	void Awake()
	{
		dian_ac = Resources.Load("sounds/dian", typeof(AudioClip)) as AudioClip;
		boss1Effect = boss1.transform.Find("Effect").gameObject;
		boss2Effect = boss2.transform.Find("Effect").gameObject;
		list.Add("item_stage_change");
		list.Add("boss_coming");
		list.Add("boss_leave");
		list.Add("game_over");
		list.Add("out_head");
		list.Add("enter_milestone");
		list.Add("rainbow_reward");
		list.Add("speed_low");
		list.Add("boss_allcombo");
		list.Add("use_skill");
		list.Add("choose_bubble");
		list.Add("complete_level");
		list.Add("refresh_rewardbox");
		new MediatorCreate(this);
	}

	public int lengthList(User player1, User player2)
	{
		return -1;
	}
	void Start()
	{
		Invoke("startGameBubble", 0.7f);
		star_rows = 0;
		// Star row style from the level: level % 6, with 0 mapped to 5. For example, level 7 gives
		// 1 and level 12 gives 5.
		styleI = (GameData.currentGameLevel % 6) == 0 ? 5 : (GameData.currentGameLevel % 6);
		enterMilestone = false;
		// Both boss sprites are parked out of view at y = 1000 until a boss notice moves them.
		bossSprite.transform.localPosition = new Vector2(0, 1000);
		boss2Sprite.transform.localPosition = new Vector2(0, 1000);
		bubblesParent.gameObject.SetActive(true);
		// Limit mode shows all three backgrounds and uses fixed heights. Level mode builds every
		// formation now and picks one background by level band: up to 24 is sea (-1), 25 to 48 is
		// sky (0), and 49 to 72 is stars (1).
		if (GameData.gameModelLimit)
		{
			moveIndexs = new float[] { 700, 500 };
			CatPump cp = initBg.GetComponent<CatPump>();
			cp.seaBg.SetActive(true);
			cp.skyBg.SetActive(true);
			cp.starBg.gameObject.SetActive(true);
		}
		else
		{
			starCreate();
			CatPump cp = initBg.GetComponent<CatPump>();
			if (GameData.currentGameLevel <= 24)
			{
				cp.seaBg.SetActive(true);
				GameData.currentBg = -1;
			}
			else if (GameData.currentGameLevel > 24 && GameData.currentGameLevel <= 48)
			{
				cp.skyBg.SetActive(true);
				cp.boundary.SetActive(true);
				GameData.currentBg = 0;
			}
			else if (GameData.currentGameLevel > 48 && GameData.currentGameLevel <= 72)
			{
				cp.starBg.gameObject.SetActive(true);
				cp.starBg.alpha = 1;
				GameData.currentBg = 1;
			}
		}
		MainFacade.instance.SendNotification("loading_game", false);
	}

	void startGameBubble()
	{
		NGUITools.PlaySound(Resources.Load("sounds/startgame", typeof(AudioClip)) as AudioClip).volume = GameMain.soundVol;
		startGameEffect.SetActive(true);
	}

	/// <summary>
	/// Dispatches by notification name; casts on Body assume the sender's type (bool, int or
	/// GameObject) and throw on a mismatch.
	/// </summary>
	public void receiveNotice(INotification notification)
	{
		switch (notification.Name)
		{

			case "item_stage_change":
				bool fishItem = (bool)notification.Body;
				// No new group spawns while a boss is present or milestone mode is on.
				if ((!BossData.bossComing && !enterMilestone) && fishItem)
				{
					limitStage();
				}
				break;
			case "boss_coming":
				int bossNum = (int)notification.Body;
				// The fire interval shrinks with distance down to 0.6: distance 200 turns 1 into
				// 0.8, and distance 500 gives max(0.6, 0.5) = 0.6. The reduction persists across
				// bosses.
				boss2Shoot = Mathf.Max(boss2MaxShootSpeed, boss2Shoot - InGameStatisScript.moveDistance * 0.001f);
				print("why??");
				frightenItem();
				if (bossNum == 1)
				{
					GameMain.musicClip.pitch = 1.2f;
					bossStarAllCombo = true;
					bossSprite.GetComponent<RandomPath>().isMove = true;
					bossSprite.GetComponent<UISpriteAnimation>().enabled = true;
					AddAlphaTween.add(boss1Effect, 3, 0, 1);
					// InvokeRepeating fixes the interval when called, so later changes to
					// boss2Shoot apply only to the next boss.
					InvokeRepeating("CreateItemByBoss2", 0.4f, boss2Shoot);
				}
				else
				{
					bossStarAllCombo = false;
					boss2Sprite.GetComponent<RandomPath>().isMove = true;
					boss2Sprite.GetComponent<UISpriteAnimation>().enabled = true;
					AddAlphaTween.add(boss2Effect, 3, 0, 1);
					InvokeRepeating("CreateItemByBoss2", 0.4f, boss2Shoot);
				}
				break;
			case "boss_leave":
				int bossNums = (int)notification.Body;
				// Reset so the next boss again runs its full BuffData.bossTime.
				bossTime = 0;
				if (bossNums == 1)
				{
					GameMain.musicClip.pitch = 1;
					CancelInvoke("CreateItemByBoss2");
					AddAlphaTween.add(boss1Effect, 3, 1, 0);
					bossSprite.GetComponent<RandomPath>().isMove = false;
					iTween.MoveBy(bossSprite, iTween.Hash("y", 1f, "time", 3f, "easetype", iTween.EaseType.linear));
				}
				else
				{
					CancelInvoke("CreateItemByBoss2");
					AddAlphaTween.add(boss2Effect, 3, 1, 0);
					boss2Sprite.GetComponent<RandomPath>().isMove = false;
					iTween.MoveBy(boss2Sprite, iTween.Hash("y", 1f, "time", 3f, "easetype", iTween.EaseType.linear));
				}
				// bossLeave clears BossData.bossComing after 2 s, which lets "item_stage_change"
				// spawn groups again.
				Invoke("bossLeave", 2);
				break;

			case "game_pause":
				// Body true stops boss firing; false restarts it for whichever boss object is
				// active, but only while a boss is present.
				if (InGameUIScript.isInGamePlay)
				{
					bool playerEatenOver = (bool)notification.Body;
					if (playerEatenOver)
					{
						CancelInvoke("CreateItemByBoss");
						CancelInvoke("CreateItemByBoss2");
					}
					else
					{
						if (BossData.bossComing)
						{
							if (boss1.activeSelf)
								InvokeRepeating("CreateItemByBoss", 0.4f, bossShoot);
							if (boss2.activeSelf)
								InvokeRepeating("CreateItemByBoss2", 0.4f, boss2Shoot);
						}
					}
				}
				break;
			case "game_over":
				CancelInvoke("CreateItemByBoss");
				CancelInvoke("CreateItemByBoss2");
				bubbleCtrl.rushBg.SetActive(false);
				break;
			case "out_head":

				break;
			case "enter_milestone":
				// enterMilestone blocks limitStage until cancelRainbowMode clears it; the field is
				// cleared and the rainbow grid is then built.
				enterMilestone = true;
				print("彩虹mode");
				frightenItem();
				addRainbow();
				milestoneBlock();
				break;
			case "rainbow_reward":
				getMilestone();
				break;
			case "speed_low":
				// Ends the rush visuals and buff; these steps need bubbleCtrl, which is set only
				// by chooseBubble.
				bubbleCtrl.faceScript.faceToNormal();
				bubbleCtrl.rushShell.SetActive(false);
				bubbleCtrl.rushBg.GetComponent<UISpriteAnimation>().enabled = false;
				AddAlphaTween.add(bubbleCtrl.rushBg, 0.5f, 1, 0);
				Invoke("cancelRushBg", 2);
				BuffData.currentBuff = "normal";
				break;
			case "boss_allcombo":
				bossStarAllCombo = false;
				break;

			case "use_skill":
				// Only grandchildren of fishParentTran, that is items inside group containers, are
				// checked. Each active one with an effect and a screen y below 1300 * yPercent has
				// its item replaced by its effect.
				for (int i = 0; i < fishParentTran.transform.childCount; i++)
				{
					var subTran = fishParentTran.transform.GetChild(i);
					for (int j = 0; j < subTran.childCount; j++)
					{
						var child = subTran.GetChild(j);
						ItemCtrl ctrl = child.GetComponent<ItemCtrl>();
						if (ctrl != null && child.gameObject.activeSelf && ctrl.effect != null)
						{
							if (GameMain.currentCamera.WorldToScreenPoint(child.position).y < 1300 * FitScreen.yPercent)
							{
								ctrl.item.gameObject.SetActive(false);
								ctrl.effect.SetActive(true);
							}
						}
					}
				}
				NGUITools.PlaySound(dian_ac, GameMain.soundVol);
				break;
			case "choose_bubble":
				GameObject go = (GameObject)notification.Body;
				chooseBubble(go);
				break;
			case "complete_level":
				if (GameMain.isFinger)
				{
					MainFacade.instance.SendNotification("game_over_level");
					GameMain.isFinger = false;
				}

				break;
			case "refresh_rewardbox":
				woodRewardCreate("i_i50");
				break;
		}
	}
	void cancelSkill()
	{
		bubbleCtrl.effectBody.GetComponent<UISprite>().alpha = 1;
		BuffData.currentBuff = "normal";
	}
	/// <summary>
	/// Resets CameraData with a zero target speed and adds a BubbleAddSpeed that speeds up to 0.6
	/// over 0.5 s, plus a ColorTween on the bubble body.
	/// </summary>
	void speedNormal()
	{
		CameraData.init();
		CameraData._targetCameraSpeed = 0.000f;
		BubbleAddSpeed bas = gameObject.AddComponent<BubbleAddSpeed>();
		bas.isSpeedUp = true;
		bas.targetSpeed = 0.6f;
		bas.time = 0.5f;
		ColorTween ct = bubbleCtrl.effectBody.AddComponent<ColorTween>();
		ct.isUp = true;
		ct.speed = 0.4f;
	}


	void cancelRushBg()
	{
		bubbleCtrl.rushBg.GetComponent<UISpriteAnimation>().enabled = false;
		AddAlphaTween.add(bubbleCtrl.rushBg, 0.1f, 1, 0);
	}

	void cancelRainbowMode()
	{
		enterMilestone = false;
	}


	void bossLeave()
	{
		BossData.bossComing = false;
		bossSprite.GetComponent<UISpriteAnimation>().enabled = false;
		boss2Sprite.GetComponent<UISpriteAnimation>().enabled = false;
	}

	/// <summary>
	/// Multiplies both camera speeds by 4 and schedules rushStateRestore after time seconds. It
	/// also shows a countdown each second, starting from time + 1.
	/// </summary>
	void startRush(float time)
	{
		bubbleCtrl.faceScript.faceToRush();
		BuffData.currentBuff = "rush_state";
		bubbleCtrl.rushShell.SetActive(true);
		bubbleCtrl.rushBg.GetComponent<UISpriteAnimation>().enabled = true;
		AddAlphaTween.add(bubbleCtrl.rushBg, 0.5f, 0, 1);
		CameraData.speed *= 4;
		rushBuffTime = time + 1;
		CameraData._targetCameraSpeed *= 4;
		Invoke("rushStateRestore", time);
		InvokeRepeating("rushTimeDown", 1, 1);
	}

	float rushBuffTime;
	/// <summary>
	/// For example, with time 5, rushBuffTime starts at 6, so labels 5 down to 0 appear at 1 to 6
	/// s, and at 7 s it reaches -1 and cancels itself.
	/// </summary>
	void rushTimeDown()
	{
		rushBuffTime--;
		if (rushBuffTime < 0)
		{
			CancelInvoke("rushTimeDown");
			return;
		}
		GameObject timeD = NGUITools.AddChild(bubbleCtrl.timeDown.transform.parent.gameObject, bubbleCtrl.timeDown);
		timeD.GetComponent<UILabel>().text = rushBuffTime + "";
		timeD.SetActive(true);
	}
	void rushStateRestore()
	{
		// Slows down over 1 s, and sets CameraData.speed to 0.1 directly rather than dividing it
		// by 4.
		BubbleAddSpeed bas = gameObject.AddComponent<BubbleAddSpeed>();
		bas.isSpeedUp = false;
		bas.time = 1;
		CameraData.speed = 0.1f;
	}

	GameObject choosedGo;
	/// <summary>
	/// Repeats of the same bubble are ignored. bubbleCtrl is set here, and the speed_low, game_over
	/// and rush handlers depend on it. The chosen bubble's parent is moved out of bubblesParent
	/// before bubblesParent is destroyed 2 s later, so the chosen bubble survives.
	/// </summary>
	void chooseBubble(GameObject go)
	{
		if (go != choosedGo)
		{
			pauseGo.bubble = go;
			choosedGo = go;
			go.GetComponent<SphereCollider>().radius = 80;
			go.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			bubbleCtrl = go.GetComponent<BubbleCtrl>();
			Transform pa = go.transform.parent;
			pa.parent = bubblesParent.parent;
			pa.localScale = Vector3.one;
			pa.GetComponent<BubbleAnimation>().unMove = false;
			SpringPosition.Begin(pa.gameObject, Vector3.zero, 5);
			UILayer.addPanel("prefabs/InGameStatis");
			bubblesParent.GetComponent<ChooseBubble>().goButton.isEnabled = false;
			bubblesParent.GetComponent<TweenPosition>().PlayReverse();
			iTween.MoveTo(bubblesParent.GetComponent<ChooseBubble>().infoPanel.gameObject, iTween.Hash("y", -1.8f, "time", 0.8f));
			go.GetComponent<BubbleCtrl>().items.transform.localPosition = go.transform.localPosition;
			Destroy(bubblesParent.gameObject, 2);
			initBg.SetActive(true);
		}
	}

	public IList<string> noticeList()
	{
		return list;
	}

	/// <summary>
	/// Losing focus pauses the game only after it has started, for non-new players, and when no
	/// connection panel is open.
	/// </summary>
	private void OnApplicationFocus(bool isFocus)
	{
		if (!isFocus)
		{
			if (GameMain.isStart && !GameData.isNewPlayer && !UILayer.dicPanels.ContainsKey("ConnectionPanel")
			&& !UILayer.dicPanels.ContainsKey("ConnectionBreakPanel"))
			{
				MainFacade.instance.SendNotification("game_pause", true);
			}
		}
	}
}
