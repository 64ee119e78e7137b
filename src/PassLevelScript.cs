/*
 * Runs the level-end sequence. On a rewarded win it draws a random fish or rubbish item into the
 * player's item dictionary, plays the bottle animation and fills the reward display. Start sends
 * any other ending straight to bottle2End, while a rewarded ending waits for openBox or a
 * skip_openbox notification. bottle2End always finishes by activating the statistic panel. The
 * fields userItems and rewardIsTrue carry the draw from openBox to bottle2End, and into the
 * statistic and reward controllers before they are activated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class PassLevelScript : MonoBehaviour,IPanel {
	public GameObject bottle1;
	public GameObject bottle2;
	public PassLevelStatistic statistic;
	/// <summary>
	/// Names of the notifications that receiveNotice handles; Awake fills it before passing this
	/// object to MediatorCreate, and noticeList returns it.
	/// </summary>
	IList<string> list = new List<string>();
	bool rewardIsTrue;
	User user;
	UserItems userItems;
	public CompleteCtrl completeCtrl;
	/// <summary>
	/// Number of stars already shown; each starShowEnd call raises it by one, but never past
	/// GameData.evaluation.
	/// </summary>
	int starIndex = 0;
	AudioClip openBox_ac;
	AudioClip openBox_yu_ac;
	AudioClip openBox_laji_ac;
	public GameObject openEffectNormal;
	public GameObject openEffectNew;
	MainData mainData;

	void Awake(){
		list.Add ("skip_openbox");
		list.Add ("show_reward_shell");
		new MediatorCreate (this);
		openBox_ac = Resources.Load("sounds/openbox",typeof(AudioClip)) as AudioClip;
		openBox_yu_ac = Resources.Load("sounds/openbox-yu",typeof(AudioClip)) as AudioClip;
		openBox_laji_ac = Resources.Load("sounds/openbox-laji",typeof(AudioClip)) as AudioClip;
		GameObject openBox = Resources.Load ("effects/baoxiangkaiqi3") as GameObject;
		GameObject openBoxNew = Resources.Load ("effects/baoxiangkaiqi") as GameObject;
		NGUITools.AddChild (openEffectNormal, openBox);
		NGUITools.AddChild (openEffectNew, openBoxNew);
	}

	// Use this for initialization
	void Start () {
		mainData = (MainData)MainFacade.instance.RetrieveProxy ("gamedata_proxy");
		user = mainData.user;
		Invoke ("removeNoClick",0.5f);
		// Only a rewarded win (state 2 with getReward set) waits for the box to open; every other
		// ending goes to bottle2End at once, which then skips the reward block and only shows the
		// statistic panel.
		if (GameData.isSuccessLevel == 2 && GameData.getReward) {
			Debug.Log("passlevel-"+user.user_id);
			Dictionary<string,object> kvs = new Dictionary<string, object>();
			kvs.Add("关卡",GameData.currentGameLevel);
			kvs.Add("泡泡号", user.user_id);
			kvs.Add("时间", System.DateTime.Now.ToString("yyyyMMdd,HHmmss"));
			if (Application.platform == RuntimePlatform.Android) {
			}else{
			}
		} else {
			bottle2End ();
		}
	}

	public void rainBowEnd(){
		Invoke ("delayStartEVA", 1f);
	}

	void delayStartEVA(){
		MainFacade.instance.SendNotification("start_execute_eva");
		// Stars start only when the level was not failed and earned at least one; the call here
		// shows star 0.
		if (GameData.isSuccessLevel != 0 && GameData.evaluation > 0) {
			starShowEnd ();
		}
	}

	public void starShowEnd(){
		// Example: with evaluation 2, two calls show stars 0 and 1 and starIndex stops at 2, so
		// the all-clear never appears; only evaluation 3 lets the third call reach 3.
		if (starIndex < GameData.evaluation) {
			completeCtrl.showStar (starIndex);
			starIndex++;
		}
		if (starIndex == 3) {
			Invoke ("delayAllClear", 0.5f);
		}
	}

	void delayAllClear(){
		statistic.rewardCtrl.allClear.SetActive (true);
	}

	void openBox(){
		FishManage fishManage = LevelArrayJson.fishManageLevelDic [GameData.currentGameLevel];
		// Random.Range with ints excludes the upper bound, so the roll is 1 to 1000; with chance
		// 0.25 the threshold is 250, and rolls 1 to 249 give a fish, 249 outcomes in 1000.
		if (Random.Range (1, 1001) < fishManage.chance * 1000) {
			// The roll is 0 to 99 and values below 30 add one level, so about three draws in ten
			// do.
			int level = Random.Range (0, 100) < 30 ? 1 : 0;
			// When the style is already in the dictionary, the level and count of userItems are
			// raised; otherwise a new type 1 record with count 1 is created and added under the
			// style key.
			if (mainData.userItemsDic.ContainsKey (fishManage.style)) {
				userItems = mainData.userItemsDic[fishManage.style];
				userItems.item_level += level;
				userItems.num += 1;
			}  else {
				userItems = new UserItems ();
				userItems.item_level = level;
				userItems.item_style = fishManage.style;
				userItems.item_type = 1;
				userItems.num = 1;
				userItems.user_id = user.user_id;
				mainData.userItemsDic.Add (fishManage.style, userItems);
			}
		} else {
			// Rubbish keys are the strings "1" to "44", because the upper bound 45 is excluded.
			int index = Random.Range (1, 45);
			RubbishManage rubbish = LevelArrayJson.rubbishManageDic [index.ToString ()];
			if (mainData.userItemsDic.ContainsKey (rubbish.style)) {
				userItems = mainData.userItemsDic[rubbish.style];
				userItems.num += 1;
			}  else {
				userItems = new UserItems ();
				userItems.item_style = rubbish.style;
				userItems.item_type = 2;
				userItems.num = 1;
				userItems.user_id = user.user_id;
				mainData.userItemsDic.Add (rubbish.style, userItems);
			}
		}
		// The flag follows item_type of the record held in userItems: type 1 counts as a fish, and
		// anything else counts as rubbish.
		if (userItems.item_type == 1) {
			this.rewardIsTrue = true;
		} else{
			this.rewardIsTrue = false;
		}
		// PassLevelStatistic.Start reads isReward to pick the level state, so it must be set
		// before bottle2End activates the statistic object.
		statistic.isReward = rewardIsTrue;
		bottle1.SetActive (false);
		bottle2Start ();
	}

	private void removeNoClick(){
		UILayer.removePanel ("NoClick");
	}

	void bottle2Start(){
		NGUITools.PlaySound (openBox_ac, GameMain.soundVol);
		bottle2.SetActive (true);
		if (rewardIsTrue) {
			NGUITools.PlaySound (openBox_yu_ac, GameMain.soundVol);
			// PlayerPrefs.GetInt returns 0 for a missing key, so the first fish drawn in this
			// level shows the new effect, marks the level, adds one to the fishs total and waits
			// 1.6 seconds instead of 1.1 before bottle2End.
			if (PlayerPrefs.GetInt ("fishs" + GameData.currentGameLevel) == 0) {
				openEffectNew.SetActive (true);
				statistic.rewardCtrl.isNew.SetActive (true);
				PlayerPrefs.SetInt ("fishs" + GameData.currentGameLevel, 1);
				PlayerPrefs.SetInt ("fishs", PlayerPrefs.GetInt ("fishs") + 1);
				Invoke ("bottle2End", 1.6f);
			} else {
				openEffectNormal.SetActive (true);
				Invoke ("bottle2End", 1.1f);
			}
		} else {
			NGUITools.PlaySound (openBox_laji_ac, GameMain.soundVol);
			openEffectNormal.SetActive (true);
			Invoke ("bottle2End", 1.1f);
		}
	}

	void hiddenBottle1(){
		bottle2.GetComponent<UISpriteAnimation> ().enabled = true;
		bottle1.SetActive (false);
	}

	/// <summary>
	/// Shared end of both paths: it fills the reward display only on a rewarded win, then activates
	/// the statistic panel and enables the return button.
	/// </summary>
	void bottle2End(){
		bottle2.SetActive (false);
		if(GameData.isSuccessLevel == 2 
		 && GameData.getReward){
			if (rewardIsTrue) {
				TujianFish tujianFish = LevelArrayJson.levelTujian [GameData.currentGameLevel];
				statistic.rewardCtrl.rewardSprite.spriteName = tujianFish.style;
				statistic.rewardCtrl.rewardSprite.gameObject.AddComponent<TujianAtlasCtrl> ();
				statistic.rewardCtrl.rewardSprite.MakePixelPerfect ();
				statistic.rewardCtrl.rewardSprite.gameObject.SetActive (true);
				statistic.rewardCtrl.fishName.text = I18N.text (tujianFish.style + "_name");
				statistic.rewardCtrl.sex.spriteName = "sex_" + tujianFish.sex;
				statistic.rewardCtrl.sex.enabled = true;
				statistic.rewardCtrl.rewardFishObj.SetActive (true);
				statistic.rewardCtrl.fishName.gameObject.SetActive (true);
				// RewardCtrl.Start reads itemLevel, so it is copied before rewardCtrl is activated
				// below.
				statistic.rewardCtrl.itemLevel = userItems.item_level;
				//获得新物种
				if (statistic.rewardCtrl.isNew.activeSelf) {
					//显示新的图鉴数量
					PlayerPrefs.SetInt ("tujian", PlayerPrefs.GetInt ("tujian") + 1);
					//图鉴
					PlayerPrefs.SetInt ("fishtujian" + tujianFish.style, 1);
				}
			} else {
				// Takes the number after the first underscore of the style as a one-based index; a
				// style ending in _12 reads rubbishLabels[11].
				int index = int.Parse (userItems.item_style.Substring (userItems.item_style.IndexOf ("_") + 1));
				statistic.rewardCtrl.rewardLaji.spriteName = userItems.item_style;
				string text = I18N.text(ViewConstants.rubbishLabels [index - 1]);
				// The localized rubbish text holds fields separated by '#', and only the first
				// field is shown as the name.
				string[] infos = text.Split ('#');
				statistic.rewardCtrl.fishName.text = infos[0];
				statistic.rewardCtrl.rewardLaji.MakePixelPerfect ();
				statistic.rewardCtrl.rewardLaji.gameObject.SetActive (true);
				statistic.rewardCtrl.fishName.gameObject.SetActive (true);
			}
			statistic.rewardCtrl.gameObject.SetActive (true);
		}
		statistic.gameObject.SetActive (true);
		GameMain.isUseReturnBtn = true;
	}

	public void allClearFinished(){
		Invoke ("delayPassLevelEVA", 1f);
	}

	void delayPassLevelEVA(){
		MainFacade.instance.SendNotification ("passlevel_eva", 0);
	}

	void homePage(){
	}

	void replay(){
		MainFacade.instance.SendNotification ("game_replay");
	}

	void nextLevel(){
		MainFacade.instance.SendNotification ("choose_level");
	}
	#region IPanel implementation

	public void receiveNotice (INotification notification)
	{
		string noticeName = notification.Name;
		switch (noticeName) {
			// Forcing state 1 makes bottle2End skip the reward block, and the statistic panel then
			// records a plain success.
			case "skip_openbox":
			GameData.isSuccessLevel = 1;
			bottle2End ();
			break;
			case "show_reward_shell":
			// Activates the shell on bottle1 through ShellCtrl.show.
			bottle1.GetComponent<ShellCtrl>().show();
			break;
		}
	}

	public IList<string> noticeList ()
	{
		return list;
	}
	#endregion
}
