/*
 * Drives the in-game HUD from notifications: Awake registers the names it listens to and creates a
 * mediator, then receiveNotice branches on each name. In level mode every "score_add" counts one
 * eaten star and fills the bottle slider toward passCondition, setting GameData success and
 * evaluation flags at 0.5, at 0.9 and at all stars. In limited-time mode it adds the notification
 * body to the static score and asks for a reward-box refresh each time a threshold is passed. Boss
 * bars are eased toward target values by InvokeRepeating helpers that step 0.01 per call.
 * "start_execute_eva" attaches a PassLevelCtrl that drains the bottle and answers with
 * "passlevel_eva".
 */
using UnityEngine;
using System.Collections;
using System;
using PureMVC.Interfaces;
using System.Collections.Generic;

public class InGameStatisScript : MonoBehaviour,IPanel {

    public UILabel distance;
    public UILabel score;
    private UILabel disLabel;  //显示最大距离
    private Transform disStyle; //特效
    public UIProgressBar boss1Pro;
    public UIProgressBar boss2Pro;
    public UISprite pro1Sprite;
    public UISprite pro2Sprite;
    public UISpriteAnimation pro1Ani;
    public UISpriteAnimation pro2Ani;
    private int bossIndex = 0;
    public GameObject combo;
    public GameObject miss;
    private float currentBoss1 = 0;  //目标值
    private float currentBoss2 = 0;
    private bool boss1Coming = false;
    private bool boss2Coming = false;
    private User user;
	
	//用于限时模式移动距离
	public static int moveDistance;
	//控制瓶子
	public LevelBottle bottleState;
	private float currentEatStar;//进度条进度
	private float passCondition;//通关需要单位星星存储数量
	private float allStar;//通关最多星星数量
	public static int currentScore;
	private bool isPlayMax = false;
	private bool star1Clear = false;
	
	private int refreshRewardBoxScore;
	
	public UISprite bottleForeground;
	public UILabel conditionLabel;
	
	//宝箱展示用的路径star
	public GameObject fiyShellClone;

    void Awake()
    {
        // Every name here has a branch in receiveNotice except distance_add, game_over and
        // game_pause.
        list.Add("distance_add");
        list.Add("boss1_up");
        list.Add("boss_coming");
        list.Add("boss_leave");
        list.Add("game_over");
        list.Add("score_add");
        list.Add("game_pause");
        list.Add("star_miss");
        list.Add("clear_miss");
        list.Add("passlevel_eva");
        list.Add("start_execute_eva");
        list.Add("eat_shell");
        new MediatorCreate(this);
        score.text = "0";
		if(GameData.gameModelLimit){
			score.enabled = true;
			// In limited-time mode allStar stays 0, and the first reward-box refresh threshold
			// comes from GameData.
			passCondition = 100;
			
			refreshRewardBoxScore = GameData.appearRewardBoxScore;
		}else{
			score.enabled = false;
			allStar = LevelArrayJson.starsNumDic[GameData.currentGameLevel];
			// Example: 40 stars with passLevelPercent 0.5 gives passCondition 20 and the label "0
			// /  20".
			passCondition = allStar*GameData.passLevelPercent;	
			conditionLabel.text = "0  /  "+passCondition;
		}
		
    }
    #region PureMVC接口
    public void receiveNotice(INotification notification)
    {
        String notiName = notification.Name;
		
        if (notiName == "boss1_up") //开始减少boss血量
        {
            // The body is a bool; true raises the boss2 target by missAdd and steps the bar up
            // until it reaches it.
            bool isMiss = (bool)notification.Body;
			Debug.Log("isMiss:"+isMiss);
            if (isMiss)
            {
                
                miss.AddComponent<FontShake>();
                // Example: boss2 at 0, one miss sets the target to 0.25, so upboss2Value runs
                // about 25 times before snapping and cancelling itself.
                currentBoss2 += missAdd;
                InvokeRepeating("upboss2Value", 0, 0.01f);
            }
            else
            {             
                combo.AddComponent<FontShake>();
			

            }         
        }
        else if (notiName == "boss_coming")//boss进场
        {
            bossIndex = (int)notification.Body;
        }
        else if (notiName == "boss_leave")//boss离场
        {
			bottleState.bossFull.SetActive(false);
			bottleState.boss.SetActive(true);
			
			// Empties the bottle slider when the boss leaves.
			bottleState.bottleState.value = 0;
        }
        else if (notiName == "score_add") //增加分数
        {//限时模式单独处理
			
			// LevelBottle deactivates itself in limited-time mode, so limited-mode scores, and
			// level scores while the bottle is hidden, fall to the else branch, which reads the
			// body as an int.
			if(bottleState.gameObject.activeSelf && !GameData.gameModelLimit){
				currentEatStar++;
				conditionLabel.text = currentEatStar+"  /  "+passCondition;
				if(BuffData.isDoubleScore)
				{
					// With double score each star is worth 1.2 units of fill: 10 of 20 stars gives
					// 0.6 instead of 0.5.
					bottleState.bottleState.value = (currentEatStar*1.2f)/passCondition;
				}else{
					bottleState.bottleState.value = currentEatStar/passCondition;
				}
				
				// The count grows by exactly 1 per notice, so equality is reached only when every
				// star of the level has been eaten.
				if(currentEatStar==allStar){
					GameData.isAllClear = true;
					bottleState.max.SetActive(true);
					conditionLabel.gameObject.SetActive(false);
					GameData.evaluation = 3;
					if(GameData.getReward){
						MainFacade.instance.SendNotification("complete_level");
					}
				}
				
				// star1Clear makes the one-star result fire once, so later stars don't set
				// evaluation back to 1.
				if((bottleState.bottleState.value)>=0.5f && !star1Clear)
				{
					GameData.isSuccessLevel = 1;
					GameData.evaluation = 1;
					star1Clear = true;
				}
				if((bottleState.bottleState.value)>=0.9f){//第三个星星有奖励降落伞
					// The full box is shown only when rewards are on and it isn't already showing.
					if(GameData.getReward && !bottleState.bottleFull.activeSelf)
					{
						boxFull();
					}
					// isPlayMax limits the max sound and evaluation 2 to the first crossing of
					// 0.9.
					if(!isPlayMax){
						GameData.evaluation = 2;
						isPlayMax = true;
						NGUITools.PlaySound( Resources.Load("sounds/max", typeof(AudioClip)) as AudioClip).volume = GameMain.soundVol;
					}
				}

			}else{
				int scoreVal = (int)notification.Body;
				currentScore += scoreVal;
				score.text = currentScore.ToString();
				// Example: with a first threshold of 1000, refreshes happen at 1000, then 2500,
				// then 4000; a single large jump raises the threshold only once.
				if(GameData.gameModelLimit && currentScore>=refreshRewardBoxScore){//限时模式分数超过预定值刷新宝箱
					refreshRewardBoxScore += 1500;
					MainFacade.instance.SendNotification("refresh_rewardbox");
				}
			}
			
        }
        else if (notiName == "star_miss")//miss一次
        {
            // Stops any rising animation before easing the boss1 bar back down to 0.
            CancelInvoke("upboss1Value");
            currentBoss1 = 0;
            InvokeRepeating("downboss1Value",0,0.01f);
        }
        else if (notiName == "clear_miss")//miss5次
        {
            currentBoss2 = 0;
            InvokeRepeating("downboss2Value", 0, 0.01f);
        }
		
		else if (notiName == "passlevel_eva")
		{
			// PassLevelCtrl sends a body of 0 when the drained bottle had started at 0.9 or more.
			if((int)notification.Body==0)//普通关卡第二或第三星评价
			{
				// isSuccessLevel is 2 only after boxFull ran, so the parachute flies away only if
				// the full box was shown.
				if(GameData.isSuccessLevel==2 && GameData.getReward){
					//飞走降落伞
					bottleState.bottleFull.GetComponent<TweenPosition>().enabled = true;
					bottleState.bottleState.GetComponent<TweenPosition>().Play();
				}
			}
		}
		else if(notiName == "start_execute_eva")
		{
			// At speed 1 the drain empties a full bar in about one second.
			PassLevelCtrl pass = bottleState.bottleState.gameObject.AddComponent<PassLevelCtrl>();
			pass._slider =  bottleState.bottleState;
			pass.speed = 1.0f;
			pass.run = true;
			
			
		}
		else if(notiName == "eat_shell")
		{
			Vector3 pos = (Vector3)notification.Body;
			// The clone takes the world position of the eaten shell, and that position, read back
			// as local, becomes the tween start, so the shell flies from where it was eaten.
			GameObject newShellObj = NGUITools.AddChild(fiyShellClone.transform.parent.gameObject,fiyShellClone);
			TweenPosition tweenPos = newShellObj.GetComponent<TweenPosition>();
			newShellObj.transform.position = pos;
			
			tweenPos.from = newShellObj.transform.localPosition;
			newShellObj.SetActive(true);
		}
    }
	
	/// <summary>
	/// Hides the flown shell, then shows the full box if the bottle is at 0.9 or more, otherwise
	/// shows the bottle object again.
	/// </summary>
	public void flyShellEnd(GameObject go){
		go.SetActive(false);
		if((bottleState.bottleState.value)>=0.9f){
			boxFull();
		}else{
			bottleState.bottle.gameObject.SetActive(true);
		}
		
	}
	
	public void flyBox(){
		bottleState.bottleFull.SetActive(false);
		//通知飞走的函数
		MainFacade.instance.SendNotification("show_reward_shell");
	}
	
	
	private void boxFull()
	{
		// The value 2 is what the passlevel_eva branch checks before flying the parachute away.
		GameData.isSuccessLevel = 2;
		bottleState.bottleFull.SetActive(true);
		bottleState.bottle.enabled = false;
		
	}

    #endregion

    #region IPanel接口实现
    private IList<String> list = new List<String>();    

    private float movAmount = 21;
    private float proSpeed = 0.5f;
    private float missAdd = 0.25f;
    /// <summary>
    /// Float division: with bossNum 4 this is 0.25; with 0 it becomes infinity.
    /// </summary>
    private float unMissAdd = (float)1/(BossData.bossNum);
    private bool isFristRewardBox = true;

    public IList<String> noticeList()
    {
        return list;
    }
    #endregion

    private int lastLength = 1;
    /// <summary>
    /// Each helper moves its bar 0.01 per call, snaps to the target once it passes it and cancels
    /// its own repeat.
    /// </summary>
    void upboss1Value()
    {
        
        boss1Pro.value += 0.01f;
        if (boss1Pro.value >= currentBoss1)
        {
            boss1Pro.value = currentBoss1;
            CancelInvoke("upboss1Value");
        }        
    }

    void downboss1Value()
    {
        boss1Pro.value -= 0.01f;
        if (boss1Pro.value <= currentBoss1)
        {
            boss1Pro.value = currentBoss1;
            CancelInvoke("downboss1Value");

        }
    }

    void upboss2Value()
    {
        boss2Pro.value += 0.01f;
        if (boss2Pro.value >= currentBoss2)
        {
            boss2Pro.value = currentBoss2;
            CancelInvoke("upboss2Value");
        }
    }

    void downboss2Value()
    {
        boss2Pro.value -= 0.01f;
        if (boss2Pro.value <= currentBoss2)
        {
            boss2Pro.value = currentBoss2;
            CancelInvoke("downboss2Value");
        }
    }

    void delayBoss1Coming()
    {
        currentBoss1 = 0;
    }

    void delayBoss2Coming()
    {
        currentBoss2 = 0;
    }

}
