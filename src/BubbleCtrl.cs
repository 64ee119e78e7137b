/*
 * Handles what the player's bubble touches, dispatching each entering item by its itemType. "i"
 * power-ups set buffs or grant shells and reward boxes, "r" stars build a combo and add score, "f"
 * fish are tallied by sprite name, and "k" hazards cost HP or are knocked away. Eaten items are
 * pulled into the bubble by eatTween, which records each in eatDic and deletes the previous one
 * through the onDelItem event. Static state in GameData, BuffData, BossData and GamePlayScript
 * carries buffs, HP, formation progress and the scene's item lookup, while results leave as
 * MainFacade notifications. gameOver condenses the counters into a ScoreStatis.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;


public class BubbleCtrl : MonoBehaviour {

    /// <summary>
    /// Signature of the one-shot deletion callback that eatTween raises with the id of the
    /// previously eaten item.
    /// </summary>
    public delegate void OnDelItem(string itemId);
    private event OnDelItem onDelItem;
	public Transform items;
	private string currentId;
	private TweenPosition bubbleTween;
	public Transform bubbleView;
	private BubbleAnimation bubbleParentAni;
	public BubbleFace faceScript;
	public GameObject rushShell;
    public GameObject rushBg;
	public GameObject effectBody;
    public GameObject comboCompoment;
    public GameObject rewardScore;

	/// <summary>
	/// Score of the latest star hit; dieToRush also uses it as the amount to drain to zero.
	/// </summary>
	private int currentSocres;
	private int currentStar;
	/// <summary>
	/// Eaten item GameObjects keyed by fishId, kept until onDel destroys them.
	/// </summary>
	private Dictionary<String, GameObject> eatDic = new Dictionary<String, GameObject>();
    private Dictionary<String, int> eatedFish = new Dictionary<string, int>();
    /// <summary>
    /// Collected fish per sprite name; its key count, not the sum of counts, becomes fishNum in
    /// gameOver.
    /// </summary>
    private Dictionary<String, int> collectFish = new Dictionary<string, int>();

	private float faceDefault;
	private int bosscomingTimes;


    private float aph = 0.4f;
    private int bossDiffNum = 1;
	/// <summary>
	/// Length of the current run of stars sharing one sprite; it drives both the score multiplier
	/// and the face.
	/// </summary>
	private int comboCount;
	/// <summary>
	/// Sprite name of the last star eaten; a star with the same sprite extends the run.
	/// </summary>
	private string lastStar;
    private bool isDied = false;

    /// <summary>
    /// Stars eaten since the last Counter marker, compared with needNum for tutorial step four.
    /// </summary>
    private int comboNum = 0;
	private int bestComboHit = 1;

    /// <summary>
    /// Star target parsed from a Counter marker name; it stays -1 until one is met, so the
    /// comparison cannot match before that.
    /// </summary>
    private int needNum = -1;

    public GameObject timeDown;

    private AudioClip max_ac;
    private AudioClip starfish_max_ac;
    private AudioClip starfish_ac;

    private MainData mainData;

    void Awake()
    {

        max_ac = Resources.Load("sounds/max", typeof(AudioClip)) as AudioClip;
        starfish_max_ac = Resources.Load("sounds/starfish_max", typeof(AudioClip)) as AudioClip;
        starfish_ac = Resources.Load("sounds/starfish", typeof(AudioClip)) as AudioClip;
        ScoreData sd = (ScoreData)MainFacade.instance.RetrieveProxy("scoredata_proxy");
        bubbleTween = bubbleView.GetComponent<TweenPosition>();
        bubbleParentAni = bubbleView.GetComponent<BubbleAnimation>();
        SphereCollider sphereCollider = GetComponent<SphereCollider>();
        // Sets the trigger radius used for every pickup and hit below.
        sphereCollider.radius = 80f;

        mainData = (MainData)MainFacade.instance.RetrieveProxy("gamedata_proxy");
    }

    void Start()
    {
        // Seeds lastStar with the sprite name of the stored star style, so the first star of that
        // style continues the run instead of counting as a miss.
        lastStar = "r_r" + GameData.eatedStarStyleI + "_c1";
    }

	void OnTriggerEnter(Collider other)
	{
		// Colliders already parented under items are skipped; only scene objects are handled.
		if (other.transform.parent != items)
		{
            // While the into_water buff is active, nothing entering is handled.
            if (BuffData.currentBuff.Equals("into_water"))
            {
                return;
            }
			Collider doorOther = other;
			GameObject otherItem = doorOther.gameObject;
			GameObject doorItem = otherItem.transform.parent.gameObject;
            if (doorOther.name.StartsWith("Counter"))
            {
                // A marker named, for example, Counter12 sets needNum to 12 and restarts the
                // count.
                needNum = int.Parse(doorOther.name.Replace("Counter", ""));
                comboNum = 0;
                BotColliderCtrl.groupIsMiss = false;
                Destroy(doorOther.gameObject);
            }
            if (doorOther.name.Equals("rainbowEnd"))
            {
                GamePlayScript.enterMilestone = false;
            }
			ItemCtrl itemCtrl = doorItem.GetComponent<ItemCtrl>();
			if (itemCtrl != null)
			{
				ItemView target = otherItem.GetComponent<ItemView>();
				UISprite ft = target.face;
				UISprite style = target.style;
				bubbleParentAni.setShakeIntensely();
				String itemType = target.itemType;
				if (itemType.Equals("i"))
				{
                    BuffData.refreshBuff();
					String fishType = target.fishType;
					// i_i4 sets the chained buff and, when the next fish in the chain exists and
					// sits more than 100 pixels below the top of the screen, springs the bubble
					// toward it.
					if (fishType.Equals("i_i4"))
					{
                        BuffData.currentBuff = "chained";
						if(itemCtrl.fishData._NextFishId != null && GamePlayScript.senceDic.ContainsKey(itemCtrl.fishData._NextFishId) && GameMain.currentCamera.WorldToScreenPoint(GamePlayScript.senceDic[itemCtrl.fishData._NextFishId].transform.position).y < Screen.height - 100){
                            GameObject nextObj = GamePlayScript.senceDic[itemCtrl.fishData._NextFishId];
                            toNextObj(nextObj);
						}
					}else if(fishType.Equals("i_i6")){
                        BuffData.currentBuff = "invincible";
					}else if(fishType.Equals("i_i7")){
						
                        BuffData.currentBuff = "double_score";
					}else if(fishType.Equals("i_i10")){
						// The shell's collider is turned off before its end-of-frame Destroy so it
						// triggers only once.
						target.GetComponent<Collider>().enabled = false;
						GameData.getReward = true;
                        MainFacade.instance.SendNotification("eat_shell", doorItem.transform.position);
						Destroy(doorItem.gameObject);
						NGUITools.PlaySound(max_ac, GameMain.soundVol);
						// An evaluation of 2 or more marks a full success, which also selects the
						// starfish_max sound for later stars.
						if(GameData.evaluation >= 2){
							GameData.isSuccessLevel = 2;
						}
						// Completes the level if this was the last formation and its group has as
						// many eaten items as it needs.
						if(GameData.lastFormation && GameData.currentEatNum[GameData.lastFormationGroup] == GameData.currentFormation[GameData.lastFormationGroup]){
							MainFacade.instance.SendNotification("complete_level");
						}
					}else if(fishType.Equals("i_i50")){
						// For the reward box, the movement scripts are removed and its
						// TweenPosition starts from where it is now.
						target.GetComponent<Collider>().enabled = false;
						Destroy(itemCtrl.GetComponent<GroupMoves>());
                        Destroy(itemCtrl.GetComponent<LineMove>());
						TweenPosition tp = itemCtrl.GetComponent<TweenPosition>();
						tp.from = itemCtrl.transform.localPosition;
						tp.enabled = true;
						string rewardBoxStyle = "i_i50_c1";
						// Increments the stored i_i50_c1 count or creates a record with num 1,
						// then saves the whole dictionary as JSON under userItems.
						if(mainData.userItemsDic.ContainsKey(rewardBoxStyle)){
							mainData.userItemsDic[rewardBoxStyle].num++;
						}else{
							UserItems rewardBox = new UserItems();
							rewardBox.user_id = mainData.user.user_id;
							rewardBox.item_style = rewardBoxStyle;
							rewardBox.item_type = 50;
							rewardBox.num = 1;
							mainData.userItemsDic.Add(rewardBoxStyle, rewardBox);
						}
						GameData.getRewardBoxCount++;
						PlayerPrefs.SetString("userItems", JsonMapper.ToJson(mainData.userItemsDic));
	                    NGUITools.PlaySound((Resources.Load("sounds/max", typeof(AudioClip)) as AudioClip)).volume = GameMain.soundVol;
					}

				}
				else if (itemType.Equals("r"))
				{
                    //碰到星星
                    if (GameData.isNewPlayer && NewplayerTeach.step == 1)
                    {

                        Invoke("stepOneEnd", 1);
                    }
						// The last character of the star's fishType is parsed as its style digit;
						// a non-digit ending throws FormatException.
						GameData.eatedStarStyleI = int.Parse(target.fishType.Substring(target.fishType.Length - 1));
						comboNum++;
                        //最开始comboNum记录连续碰到目标星星的数量
                        if (style.spriteName.Equals(lastStar))
                        {
							comboCount++;
						}else{
							if(comboCount > bestComboHit){
								bestComboHit = comboCount;
							}
							// New players keep comboNum across misses so the tutorial count can
							// still reach needNum.
							if(!GameData.isNewPlayer){
								comboNum = 0;
							}
							MainFacade.instance.SendNotification("star_miss");
							BossData.bossComingNum = 0;
							comboCount = 1;
						}
						GameObject comboObj = NGUITools.AddChild(this.bubbleView.gameObject, comboCompoment);
						ComboView comboView = comboObj.GetComponent<ComboView>();
						comboView.comboCount = comboCount;
						comboView.gameObject.SetActive (true);
						comboView.comboEffect ();
						// For a new player, reaching needNum outside boss and milestone phases
						// turns off the trigger and sends tutorial step 4 one second later.
						if (comboNum == needNum && !BossData.bossComing && !GamePlayScript.enterMilestone && GameData.isNewPlayer)
                        {
                            this.GetComponent<SphereCollider>().enabled = false;
                            Invoke("stepFourEnd", 1);
                        }
					// Runs of 1 to 5 show face 1, runs of 6 to 10 show face 2, and runs of 11 and
					// up show face 3.
					if(comboCount > 10){
						faceScript.changeFace (3);
					}else if(comboCount > 5){
						faceScript.changeFace (2);
					}else{
						faceScript.changeFace (1);
					}
					if (GameData.isSuccessLevel == 2)
                    {
                        NGUITools.PlaySound(starfish_max_ac, GameMain.soundVol);
					}
                    else
                    {
                        NGUITools.PlaySound(starfish_ac, GameMain.soundVol);
					}
					lastStar = style.spriteName;
                    eatTween(target);
                    
                    // Score is 20 per run length, times 1.2 under double score: a run of 3 gives
                    // 60, or 72 when doubled.
                    currentSocres = BuffData.isDoubleScore ? (int)((20 * comboCount) * (1.2f)) : 20 * comboCount;
                    MainFacade.instance.SendNotification("score_add", currentSocres);
                    // Formation progress is tracked only outside the limited game mode. The level
                    // completes when the last group is full and either the reward was taken or the
                    // level has no box.
                    if (!GameData.gameModelLimit)
                    {
                        GameData.currentEatNum[itemCtrl.fishData.groups] += 1;
						EditorDebug.Log("group:" + itemCtrl.fishData.groups + "lastGroup:" + GameData.lastFormationGroup + "-need:" + GameData.currentFormation[itemCtrl.fishData.groups] + "-eat:" + GameData.currentEatNum[itemCtrl.fishData.groups]);
                        if (GameData.lastFormation && GameData.currentEatNum[GameData.lastFormationGroup] == GameData.currentFormation[GameData.lastFormationGroup])
                        {
                            if (GameData.getReward || !GameData.hasBox)
                            {
                                MainFacade.instance.SendNotification("complete_level");
                            }
                        }
                    }

                    currentStar++;
				}
				else if (itemType.Equals("f"))
				{
					if (collectFish.ContainsKey(style.spriteName))
					{
						collectFish[style.spriteName]++;
					}
					else
					{
						collectFish.Add(style.spriteName, 1);
					}
                    eatTween(target);
				}
				else if (itemType.Equals("k"))
				{
					// Hazards do nothing under invincible and are knocked away under rush_state;
					// k_k2 never costs HP.
					if (!BuffData.currentBuff.Equals("invincible"))
                    {
                        if(BuffData.currentBuff.Equals("rush_state")){
                            hitOut(other.transform);
                            return;
                        }
						if (!target.fishType.Equals("k_k2")) {
                            if(!GameData.isNewPlayer){
						        // Each hit costs one HP. Below 1 HP, input is blocked, the face
						        // switches to the dying face and the revive panel is requested.
						        BuffData.HP -= 1;
                                if (BuffData.HP < 1)
                                {
                                    UILayer.addPanel("prefabs/NoClick");
                                    GameMain.isUseReturnBtn = false;
                                    // Disabling the hazard's collider keeps it from hitting again.
                                    other.enabled = false;
                                    faceScript.changeFace(4);
                                    isDied = true;
                                    // In limited mode the music pitch is reset and the stats are
                                    // built before the revive panel opens; otherwise the success
                                    // level is cached in cacheSuccessLevel and cleared.
                                    if (GameData.gameModelLimit)
                                    {
                                        GameMain.musicClip.pitch = 1f;
                                        gameOver();
                                        MainFacade.instance.SendNotification("revice_panel", true);
                                    }
                                    else
                                    {
                                        GameData.cacheSuccessLevel = GameData.isSuccessLevel;
                                        GameData.isSuccessLevel = 0;
                                        
                                        MainFacade.instance.SendNotification("revice_panel", true);
                                    }
                                }
                                else
                                {
                                    // On a hit the player survives, the hit animator runs and
                                    // ColorTweens flash the body and both normal faces;
                                    // doubleHpLow swaps the face set half a second later.
                                    faceScript.changeFace(4);
                                    //to half HP hit effect
                                    if (effectBody != null)
                                    {
										effectBody.GetComponent<Animator> ().enabled = true;
                                        ColorTween ct = effectBody.AddComponent<ColorTween>();
                                        ct.speed = 2;
                                        ct.isUp = true;
                                        ColorTween fct = faceScript.normalFaces[0].AddComponent<ColorTween>();
                                        fct.speed = 2;
                                        fct.isUp = true;
                                        ColorTween sfct = faceScript.normalFaces[1].AddComponent<ColorTween>();
                                        sfct.speed = 2;
                                        sfct.isUp = true;
                                        Invoke("doubleHpLow", 0.5f);
                                    }
                                    other.enabled = false;
                                }
                            }else{
                                // A new player's hit cancels any pending step four, turns the
                                // trigger back on and sends tutorial step 3.
                                CancelInvoke("stepFourEnd");
                                GetComponent<SphereCollider>().enabled = true;
                                MainFacade.instance.SendNotification("new_player_step", 3);
                            }
						}
					}
				}
			}
		}
	}

    /// <summary>
    /// Adds one HP only while HP is below 2, so this method never raises HP above 2.
    /// </summary>
    public void restoreHealth()
    {
        if (BuffData.HP < 2 && effectBody != null)
        {
            BuffData.HP++;
            effectBody.AddComponent<ColorTween>();
        }
    }

    /// <summary>
    /// Replaces currentFace and normalFaces 0 and 1 with the DoubleHp faces, which BubbleFace then
    /// uses for later face changes.
    /// </summary>
    void doubleHpLow()
    {
        DoubleHp dhp = GetComponent<DoubleHp>();
        dhp.normal.SetActive(true);
        faceScript.currentFace = dhp.normal;
        faceScript.normalFaces[0] = dhp.normal;
        faceScript.normalFaces[1] = dhp.happy;
    }

    private void stepOneEnd()
    {
        MainFacade.instance.SendNotification("new_player_step", 3);
    }

    void stepFourEnd()
    {
        MainFacade.instance.SendNotification("new_player_step", 4);
    }

    /// <summary>
    /// Drains currentSocres to zero over currentSocres / 100000 seconds in 0.01 s ticks: 50000
    /// gives 0.5 s, or 50 ticks of 1000. Below 1000 points the tick count floors to 1, so the whole
    /// score goes in one tick. rushStateRestore runs when the time is up.
    /// </summary>
    void dieToRush()
    {
        BuffData.currentBuff = "rush_state";
        rushShell.SetActive(true);
        rushBg.SetActive(true);
        float time = currentSocres / 100000f;
        BubbleAddSpeed bas = gameObject.AddComponent<BubbleAddSpeed>();
        bas.isSpeedUp = true;
        CameraData.speed = 0.4f;
        bas.targetSpeed = 2.4f;
        CameraData.midSpeed = 0.2f;
        bas.time = 3f;
        lerpScore = currentSocres / Mathf.Max(1, (int)(time*100));
        Debug.Log("lerpScore: " + lerpScore);
        InvokeRepeating("lowScores", 0, 0.01f);
        Invoke("rushStateRestore", time);
    }

    /// <summary>
    /// Slows the bubble to a stop over 1 s, shows the explode face and sends game_over with the
    /// stats from gameOver.
    /// </summary>
    void rushStateRestore()
    {
        BubbleAddSpeed bas = gameObject.AddComponent<BubbleAddSpeed>();
        bas.isSpeedUp = false;
        bas.targetSpeed = 0f;
        bas.time = 1f;
        faceScript.faceToBom();
        MainFacade.instance.SendNotification("game_over", gameOver());
    }
	int lerpScore = 0;
    void lowScores()
    {
        // Integer steps can undershoot, for example 12345 in 12 ticks of 1028. The repeat keeps
        // running until the score is clamped to 0, then cancels itself.
        currentSocres -= lerpScore;
        if (currentSocres <= 0)
        {
            currentSocres = 0;
            CancelInvoke("lowScores");
        }
        MainFacade.instance.SendNotification("score_add", currentSocres);
    }

    /// <summary>
    /// Pushes the hazard away from the bubble by 4% of their screen-space offset, then destroys it
    /// after 1.5 s.
    /// </summary>
    private void hitOut(Transform outObj)
    {
        Vector2 fishPos = GameMain.currentCamera.WorldToScreenPoint(outObj.position);
        Vector2 bubblePos = GameMain.currentCamera.WorldToScreenPoint(bubbleView.position);
        Vector2 tar = fishPos - bubblePos;
        tar = tar*0.04f;
        iTween.MoveBy(outObj.gameObject, iTween.Hash("x", tar.x, "y", tar.y, "easetype", iTween.EaseType.linear));
        Destroy(outObj.gameObject, 1.5f);
    }
    /// <summary>
    /// Builds a new ScoreStatis, stores it in GameData.scoreStatis and returns it; fishNum counts
    /// distinct fish sprites collected.
    /// </summary>
    public ScoreStatis gameOver()
    {
        GameData.scoreStatis = new ScoreStatis();
        GameData.scoreStatis.scores = InGameStatisScript.currentScore;
        GameData.scoreStatis.fishNum = collectFish.Count;
        GameData.scoreStatis.starNum = currentStar;
        GameData.scoreStatis.moveDistance = InGameStatisScript.moveDistance;
		return GameData.scoreStatis;
    }

    /// <summary>
    /// Turns the target's screen position into an offset from the screen center. It lowers that
    /// offset by the bubble's local y and by 100 times the camera speed, then springs bubbleView
    /// there with strength 15.
    /// </summary>
    private void toNextObj(GameObject nextObj){
		Vector3 objPos = GameMain.currentCamera.WorldToScreenPoint(nextObj.transform.position);
        Vector3 targetPos = new Vector3(objPos.x - Screen.width / 2, objPos.y - Screen.height / 2 - gameObject.transform.localPosition.y - CameraData._targetCameraSpeed*100, 0);
        SpringPosition.Begin(bubbleView.gameObject, targetPos, 15f);
    }

    /// <summary>
    /// Moves the eaten item out of its container into this object's parent and destroys the empty
    /// container. The item is then placed at the bubble and dimmed to 70% alpha.
    /// </summary>
    void eatTween(ItemView itemView)
    {
        UISprite ft = itemView.face;
        itemView.GetComponent<SphereCollider>().enabled = false;
        if (ft != null && itemView.itemType.Equals("r"))
        {
			ft.spriteName = itemView.itemType + "_trapped";
        }
		ft.MakePixelPerfect ();
        GameObject parentItem = itemView.transform.parent.gameObject;
        itemView.transform.parent = transform.parent;
        itemView.transform.localScale = Vector3.one;
        Destroy(parentItem);

		itemView.transform.localScale = Vector3.one;
		// When the parent holds more than two children, the item eaten before this one is removed
		// through onDelItem. At this point currentId still holds that previous id, and onDel
		// unsubscribes itself.
		if (this.transform.parent.childCount > 2) {
			string key = currentId;
            onDelItem += onDel;
            onDelItem(key);
		}

        // An id that is already recorded keeps its first GameObject.
        if (!eatDic.ContainsKey(itemView.fishId))
        {
            eatDic.Add(itemView.fishId, itemView.gameObject);
        }
        currentId = itemView.fishId;
		itemView.transform.localPosition = this.transform.localPosition;
		itemView.style.color = new Color (1f, 1f, 1f, 0.7f);
		itemView.face.color = new Color (1f, 1f, 1f, 0.7f);
    }

    /// <summary>
    /// Destroys the stored object after 0.15 s and drops the id from both eatDic and the scene
    /// dictionary.
    /// </summary>
    void onDel(string ItemId)
    {
        Destroy(eatDic[ItemId],0.15f);
        eatDic.Remove(ItemId);
        GamePlayScript.senceDic.Remove(ItemId);
        onDelItem -= onDel;
    }
}
