/*
 * Lays out the level map from the player's saved levels and scrolls it to the level to play next.
 * Awake reads MainData from the gamedata_proxy and adds the arrow effect. Start then runs
 * initLevels, which styles every grid item and finds the first unplayed level, before toShowLevel
 * scrolls to it. Picking a level stores its number in GameData.currentGameLevel and opens
 * LevelGamePanel; the unlock_levelbtn notification later restyles that same level through
 * changeLevelState.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;

/// <summary>
/// choose level script.
/// </summary>
public class ChooseLevelsScript : MonoBehaviour,IPanel{
	#region base parameter.....
	public Transform levelGrid;
	public Transform arrow;
	public Transform bg;
	public Transform levelItem;
	public Transform[] gridItems;
	/// <summary>
	/// 1-based number of the first unplayed level, set in initLevels; it stays 0 when every grid
	/// item has an entry.
	/// </summary>
	private int currentLevel;
    public GameObject three;
    IList<string> list = new List<string>();
	private MainData mainData;
	private User user;
	private UIScrollView _levelScroll;
    #endregion

    private void Awake()
    {

        list.Add("unlock_levelbtn");
        new MediatorCreate(this);
        mainData = (MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy");
        user = mainData.user;

        _levelScroll = levelItem.GetComponent<UIScrollView>();
        guankadangqian = Resources.Load("effects/guankadangqian", typeof(GameObject)) as GameObject;
        NGUITools.AddChild(arrow.gameObject , guankadangqian);
    }

    GameObject guankadangqian;
    GameObject dangqiankaiqi;

	/// <summary>
	/// Inits the levels.....
	/// </summary>
	private void initLevels(){
			// Grid index i is 0-based while gameLevelsDic keys are 1-based level numbers as
			// strings, so item 0 is level "1".
			for (int i = 0; i < gridItems.Length; i++) {
				LevelItem levelItem = gridItems [i].GetComponent<LevelItem> ();
				if (mainData.gameLevelsDic.ContainsKey ((i + 1).ToString ())) {
					if (levelItem.lockObj!=null) {
						levelItem.lockObj.SetActive(false);
					}
					GameLevels gameLevel = mainData.gameLevelsDic [(i + 1).ToString ()];
					int star = gameLevel.level_evaluation;
					int level_state = gameLevel.level_state;
					levelItem.stars.GetComponent<ChooseLevelStar> ().count = star;
					levelItem.stars.SetActive (true);
					// State 2 shows the level's fish in full colour at 0.6 scale; any other played
					// state shows a half-transparent black silhouette at 0.4 with the button
					// shrunk to 0.8.
					if (level_state == 2) {
						TujianFish tujian = LevelArrayJson.levelTujian [i + 1];
						UISprite fish = levelItem.fish.GetComponent<UISprite>();
                        fish.spriteName = tujian.style;
                        levelItem.fish.AddComponent<TujianAtlasCtrl>();
						fish.MakePixelPerfect ();
						levelItem.fish.transform.localScale = new Vector3(0.6f,0.6f,0.6f);
						levelItem.fish.SetActive (true);
						levelItem.noFish.SetActive (false);
						levelItem.levelBtn.transform.localScale = Vector3.one;
						levelItem.levelBtn.GetComponent<UISprite> ().color = new Color (1,1,1,1);
					} else {
						TujianFish tujian = LevelArrayJson.levelTujian [i + 1];
						UISprite fish = levelItem.fish.GetComponent<UISprite>();
                        fish.spriteName = tujian.style;
                        levelItem.fish.AddComponent<TujianAtlasCtrl>();
                        fish.MakePixelPerfect ();
						fish.color = new Color (0,0,0,0.5f);
						levelItem.fish.transform.localScale = new Vector3(0.4f,0.4f,0.4f);
						levelItem.fish.SetActive (true);
						levelItem.noFish.GetComponent<UISprite> ().alpha = 0.5f;
						levelItem.noFish.SetActive (false);
						levelItem.levelBtn.transform.localScale = new Vector3 (0.8f,0.8f,0.8f);
					}
				} else if ((mainData.gameLevelsDic.Count ) == i) {
					// The button stays unclickable until currentLevelAniEnd turns its collider
					// back on.
					levelItem.levelBtn.GetComponent<BoxCollider> ().enabled = false;
					// The lock icon is hidden here only while user.level_lock is false.
					if (!user.level_lock && levelItem.lockObj!=null) {
						levelItem.lockObj.SetActive(false);
					}
					arrow.parent = levelItem.levelBtn.transform;
					arrow.localPosition = new Vector3(0,10,0);
					arrow.localScale = Vector3.one;
					arrow.gameObject.SetActive(true);
					currentLevel = i + 1;
					levelItem.levelBtn.GetComponent<UISprite> ().color = currentLevelColor;
                    // After returning from a game, a level whose PlayerPrefs key is still 0 gets
                    // the unlock show: the effect is activated after 2 seconds by delayKaiqi, and
                    // the button grows from 0 to full size over 1.6 seconds after the same delay,
                    // then calls currentLevelAniEnd.
                    if (GameData.currentGameLevel != 0 && PlayerPrefs.GetInt("level" + currentLevel) == 0)
                    {
                        dangqiankaiqi = NGUITools.AddChild(levelItem.levelBtn, Resources.Load("effects/guankakaiqi") as GameObject);
                        dangqiankaiqi.SetActive(false);
                        Invoke("delayKaiqi", 2f);
                        levelItem.levelBtn.transform.localScale = Vector3.zero;
                        TweenScale  appearTween = levelItem.levelBtn.AddComponent<TweenScale>();
                        appearTween.from = Vector3.zero;
                        appearTween.to = Vector3.one;
                        appearTween.delay = 2f;
                        appearTween.duration = 1.6f;
                        appearTween.style = UITweener.Style.Once;
                        EventDelegate onAppearEnd = new EventDelegate();
                        onAppearEnd.target = this;
                        onAppearEnd.methodName = "currentLevelAniEnd";
                        onAppearEnd.parameters[0] = new EventDelegate.Parameter(levelItem);
                        appearTween.AddOnFinished(onAppearEnd);
                        appearTween.Play();
                    }
                    else
                    {
                        currentLevelAniEnd(levelItem);
                    }
                    // Setting the key to 1 makes the unlock show play only the first time this
                    // level becomes current.
                    if (PlayerPrefs.GetInt("level" + currentLevel) == 0)
                    {
                        PlayerPrefs.SetInt("level" + currentLevel, 1);
                    }
				} else {
					// Levels beyond the current one stay unclickable.
					levelItem.levelBtn.GetComponent<BoxCollider> ().enabled = false;
				}
			}
	}

    void delayKaiqi()
    {
        dangqiankaiqi.SetActive(true);
    }

	/// <summary>
	/// Re-enables the button and adds a 0.3 second ping-pong squash towards (1.1, 0.85).
	/// </summary>
	private void currentLevelAniEnd(LevelItem currentLevelItem){
		currentLevelItem.levelBtn.GetComponent<BoxCollider> ().enabled = true;
		TweenScale ts = currentLevelItem.levelBtn.AddComponent<TweenScale> ();
		ts.to = new Vector3 (1.1f, 0.85f, 1);
		ts.duration = 0.3f;
		ts.style = UITweener.Style.PingPong;
		ts.Play ();
	}

	private Color currentLevelColor = new Color(1,1,1,1);
	private int tujianLevel = 6;

	private void Start () {
		initLevels ();
		toShowLevel ();
	}

	/// <summary>
	/// to show current level
	/// </summary>
	public void toShowLevel(){
		levelItem.transform.localPosition = Vector3.zero;
		levelItem.GetComponent<UIPanel> ().clipOffset = Vector2.zero;
		// While LoadingPanel is still registered the scroll waits 0.5 seconds.
		if (UILayer.dicPanels.ContainsKey("LoadingPanel")) {
			Invoke ("delayToShowLevel",0.5f);
		}else{
			delayToShowLevel ();
		}
        
	}

	private void delayToShowLevel(){
		MainFacade.instance.SendNotification ("loading_game",false);
		// With every level played initLevels leaves currentLevel at 0, so the last level is shown.
		Transform currenTransform = gridItems [(currentLevel > 0 ? currentLevel : gridItems.Length)-1];
		Vector3 p = GameMain.currentCamera.WorldToScreenPoint (currenTransform.position);
		// s counts half-screens above the bottom; with Screen.height 1000 and p.y 1500, s = 3,
		// then 2 because the point is above the middle. Points at or below the middle give 0.
		float s = p.y / (Screen.height/2f);
		if (p.y>Screen.height/2f) {
			s--;
		}else{
			s = 0;
		}
		// Levels above 26 use ResetPosition instead of the computed move.
		if (currentLevel >26) {
			_levelScroll.ResetPosition ();
		}else{
			_levelScroll.MoveAbsolute (new Vector3(0,-s,0));
		}
	}

	/// <summary>
	/// choose a level to play
	/// </summary>
	/// <param name="go">Go.</param>
	private void chooseLevel(GameObject go){
		// The clicked button's parent must be one of gridItems; its index plus one is the level
		// number, and a parent not in the array gives 0.
		GameData.currentGameLevel = System.Array.IndexOf (gridItems, go.transform.parent)+1;
        Debug.Log(GameData.currentGameLevel);
		UILayer.addPanel ("prefabs/LevelGamePanel");
        UILayer.dicPanels["BlackBoard"].SetActive(true);
	}

	public void limit(){
		PureMVC.Patterns.Facade.Instance.SendNotification("rank_list",true);
	}

	private void setPanel(){
        MainFacade.instance.SendNotification("game_pause", true);
	}

	private void changeLevelState(){
		int level = GameData.currentGameLevel;
		// GameData.currentGameLevel must be 1 or more here, since it indexes gridItems as level -
		// 1.
		LevelItem levelItem = gridItems [level-1].GetComponent<LevelItem> ();
		levelItem.fish.transform.localScale = new Vector3(0.6f,0.6f,0.6f);
		levelItem.fish.GetComponent<UISprite>().color = new Color (1,1,1,1);
		levelItem.fish.SetActive (true);
		levelItem.noFish.SetActive (false);
        if (levelItem.lockObj!=null) levelItem.lockObj.SetActive(false);
		levelItem.levelBtn.transform.localScale = Vector3.one;
		levelItem.levelBtn.GetComponent<UISprite> ().color = new Color (1,1,1,1);
	}

	#region notice.....
	public void receiveNotice (INotification notification){
		string name = notification.Name;
        if (name == "unlock_levelbtn")
        {
            changeLevelState();
        }
	}

	public IList<string> noticeList (){
		return list;
	}

	#endregion
}
