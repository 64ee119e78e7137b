/*
 * Records the finished level and shows the result panel. Start picks a level state from
 * GameData.isSuccessLevel and isReward. State 0 plays the game-over sound and opens nothing. State
 * 1 stores level state 1, and state 2 stores 2 or 1 depending on whether a fish was won.
 * callBackLevels merges the result into mainData.gameLevelsDic, and nextLevelState then advances
 * the player and saves; on the state 2 path, nextLevelState is left to RewardCtrl.hiddenItemTag.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class PassLevelStatistic : MonoBehaviour {
	public GameObject replayBtn;
	public GameObject nextBtn;
	public GameObject homeBtn;
	public GameObject shareBtn;
	public GameObject success;
	public GameObject fail;
	public RewardCtrl rewardCtrl;
	public bool isReward;
	public GameObject blackBoardBg;
	AudioClip gameover;
	AudioClip best;
	MainData mainData;
	User user;
	GameLevels gameLevels;
	int levelState;
	
	void Awake(){
		mainData = ((MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy"));
		user = mainData.user;
	}
	// Use this for initialization
	void Start () {
		gameover = Resources.Load("sounds/gameover",typeof(AudioClip)) as AudioClip;
		best = Resources.Load("sounds/best",typeof(AudioClip)) as AudioClip;
		GameMain.musicClip.Stop ();
		if (GameData.isSuccessLevel == 0) {
			if (Application.platform == RuntimePlatform.Android) {
			} else {
			}
			NGUITools.PlaySound (gameover, GameMain.soundVol);
			homeBtn.SetActive (true);
			fail.SetActive (true);
			// On failure callBackLevels is not called: a fresh record of state 0 lets nextLevelState
			// open nothing.
			gameLevels = new GameLevels ();
			nextLevelState ();
		} else {
			if (GameData.isSuccessLevel == 1) {
				NGUITools.PlaySound (best).volume = GameMain.soundVol;
				success.SetActive (true);
				levelState = 1;
				callBackLevels ();
				nextLevelState ();
			}else if(GameData.isSuccessLevel == 2) {
				if (isReward) {
					levelState = 2;
				} else {
					levelState = 1;
				}
				callBackLevels ();
			}

		}
	}

	/// <summary>
	/// Adds 10 strength and restarts the countdown only when oneTimes is 1; any other value does
	/// nothing.
	/// </summary>
	void rewardStrength(int oneTimes){
		if (oneTimes == 1) {
			user.strength += 10;
			GameMain.countDownCtrl.GetComponent<CountDown>().startTime (null);
		}		
	}
	
	/**
	 * 更新游戏关卡数据
	 */
	void callBackLevels(){
		// An existing record only ever improves, because evaluation and state are kept at their
		// maximum; a stored evaluation of 3 survives a replay that scores 1.
		if (mainData.gameLevelsDic.ContainsKey (GameData.currentGameLevel.ToString())) {
			gameLevels = mainData.gameLevelsDic [GameData.currentGameLevel.ToString()];
			if (gameLevels.level_evaluation < GameData.evaluation) {
				gameLevels.level_evaluation = GameData.evaluation;
			}
			if (gameLevels.level_state < levelState) {
				gameLevels.level_state = levelState;
			}
		} else {
			gameLevels = new GameLevels ();
			gameLevels.level_evaluation = GameData.evaluation;
			gameLevels.level_no = GameData.currentGameLevel;
			gameLevels.level_state = levelState;
			gameLevels.item_style = "";
			gameLevels.user_id = user.user_id;

			//newer packages and breed
			if (gameLevels.level_no == 1) {
				mainData.PlayerStage.stage = 1;
				PlayerPrefs.SetInt ("package", 1);
			}else if (gameLevels.level_no == 6) {
				mainData.PlayerStage.stage = 2;
				PlayerPrefs.SetInt ("breed", 1);
			}else{
			}
		}
		mainData.gameLevelsDic [GameData.currentGameLevel.ToString()] = gameLevels;
	}

	public void nextLevelState(){
		// Only a cleared level whose next level has no record yet advances current_level; going
		// from 5 to 6, for example, also sets level_lock because 6 is a multiple of 6.
		if (gameLevels.level_state != 0) {
			if (!mainData.gameLevelsDic.ContainsKey ((GameData.currentGameLevel + 1).ToString ())) {
				user.current_level += 1;
				if (user.current_level % 6 == 0) {
					user.level_lock = true;
				}
			}
		}
		nextBtn.SetActive (true);
		mainData.persistence ();
	}
}
