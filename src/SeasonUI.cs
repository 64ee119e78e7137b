/*
 * Drives the season mode's screens from the current GameManager game state: team selection or the
 * ready page while waiting, a live timer and team scores while playing, and the win or loss result
 * with ad bonuses afterwards. Start reads the state once to choose which panels to fill, first
 * replacing the GameConfig defaults with any positive server values from AdServer. Update polls
 * the same state each frame to tick the weekly countdown and to check AdsManager reward results
 * for whichever ad flag a button handler set. Saved counters live in SaveManager and live match
 * scores in GameManager, so most methods here read and write those shared singletons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Polyworld;
using System;

public class SeasonUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the most recently awakened instance replaces any earlier one.
    /// </summary>
    public static SeasonUI Instance { get ; private set; }

    [Header("上个赛季结算页面")]
    public GameObject lastSeasonResultObj;
    [Header("上个赛季胜利战队")]
    public Text lastSeasonWinTeam;
    [Header("上个赛季玩家战队")]
    public Text lastSeasonPlayerTeam;
    [Header("上个赛季玩家对战次数")]
    public Text lastSeasonPlayerGames;
    [Header("上个赛季玩家贡献积分")]
    public Text lastSeasonPlayerScore;

    [Header("选择Cop页面")]
    public GameObject selectCop;
    [Header("选择Mobste页面")]
    public GameObject selectMobster;
    [Header("选择页面FreeNum")]
    public Text selectFreeNum;
    [Header("选择页面CountDown")]
    public Text selectCountDown;


    [Header("Ready cop win界面")]
    public GameObject readyCopWinObj;
    [Header("Ready mobster win界面")]
    public GameObject readyMobsterWinObj;
    [Header("Ready cop win总积分")]
    public Text readyCopWinScore;
    [Header("Ready cop lost总积分")]
    public Text readyCopLostScore;
    [Header("Ready mobster win总积分")]
    public Text readyMobsterWinScore;
    [Header("Ready mobster lost总积分")]
    public Text readyMobsterLostScore;
    [Header("Ready玩家玩家阵营")]
    public Text readyTeamText;
    [Header("Ready玩家贡献总积分")]
    public Text readyPlayerScoreText;
    [Header("Ready玩家本赛季总局数")]
    public Text readyPlayerTotalGames;
    [Header("Ready剩余免费次数")]
    public Text readyRemainGames;
    [Header("Ready Beetle")]
    public GameObject readyBeetleButton;
    [Header("Ready Video")]
    public GameObject readyVideoButton;
    [Header("Ready Video Failed")]
    public GameObject readyVideoFailedButton;
    [Header("Ready页面CountDown")]
    public Text readyCountDown;
    [Header("Ready页面Network")]
    public GameObject readyNetworkObj;


    [Header("Playing Time")]
    public Text playingTime;
    [Header("Playing Cop当前分数")]
    public Text playingCopScore;
    [Header("Playing Mobster当前分数")]
    public Text playingMobsterScore;

    [Header("失败界面")]
    public GameObject resultDefeate;
    [Header("胜利界面")]
    public GameObject resultVictory;
    [Header("玩家阵营")]
    public Text resultPlayerTeam;
    [Header("胜利奖励积分")]
    public Text resultWinRewardScore;
    [Header("胜利奖励金钱")]
    public Text resultWinRewardMoney;
    [Header("失败奖励积分")]
    public Text resultLostRewardScore;
    [Header("失败奖励金钱")]
    public Text resultLostRewardMoney;

    [Header("胜利视频积分Button")]
    public GameObject winVideoScore;
    [Header("胜利视频金钱Button")]
    public GameObject winVideoMoney;
    [Header("失败视频金钱Button")]
    public GameObject lostVideoMoney;
    [Header("胜利NoThanks")]
    public GameObject winNoThanks;
    [Header("失败NoThanks")]
    public GameObject lostNoThanks;

    /// <summary>
    /// Lets the network notice in VideoSeasonGame appear only once per component instance.
    /// </summary>
    private bool showNetwork = true;


    /// <summary>
    /// Each value starts from GameConfig, and Start replaces it with the matching AdServer setting
    /// when that setting parses to a positive number.
    /// </summary>
    private int seasonTime = GameConfig.seasonTime;
    private int seasonDayGames = GameConfig.seasonDayGames;
    private int seasonWinScore = GameConfig.seasonWinScore;
    private int seasonWinMoney = GameConfig.seasonWinMoney;
    private int seasonLostScore = GameConfig.seasonLostScore;
    private int seasonLostMoney = GameConfig.seasonLostMoney;

    /// <summary>
    /// Seconds left until the end of the current season week, set in Start while waiting and
    /// lowered by one each second in Update.
    /// </summary>
    private int countDownSecond = 0;
    /// <summary>
    /// Team from GameManager.GetSeasonTeam; 0 selects the team-choice page and any other value the
    /// ready page, in both Start and Update.
    /// </summary>
    private int playerTeam;

    /// <summary>
    /// Each flag marks a reward video that was requested and whose result Update still polls; a
    /// result of 1 or 2 clears it.
    /// </summary>
    private bool freePlayReward = false;
    private bool winVideoScoreReward = false;
    private bool winVideoMoneyReward = false;
    private bool lostVideoMoneyReward = false;

    /// <summary>
    /// Chosen in Start's result branch from the win or loss settings, then reused when an ad grants
    /// the bonus.
    /// </summary>
    private int rewardScore;
    private int rewardMoney;


        /// <summary>
        /// Accumulates frame time so the countdown ticks once per second.
        /// </summary>
        private float checkTime = 0;
  

    void Awake()
    {
        Instance = this;
        
    }

    // Use this for initialization
    void Start()
    {
        // Overrides apply only once the server config has arrived; an empty string or a value of
        // zero or below keeps the default, e.g. a seasonTime of "0" leaves GameConfig.seasonTime
        // in place.
        if (AdServer.adConfigGetAlready) {
            if (!string.IsNullOrEmpty(AdServer.adConf.seasonTime))
            {
                int configSeasonTime = int.Parse(AdServer.adConf.seasonTime);
                if (configSeasonTime > 0) {
                    seasonTime = configSeasonTime;
                    Debug.LogError("服务器获取时间");
                }
            }

            if (!string.IsNullOrEmpty(AdServer.adConf.seasonDayGames))
            {
                int configSeasonDayGames = int.Parse(AdServer.adConf.seasonDayGames);
                if (configSeasonDayGames > 0) {
                    seasonDayGames = configSeasonDayGames;
                }
            }

            if (!string.IsNullOrEmpty(AdServer.adConf.seasonWinScore))
            {
                int configSeasonWinScore = int.Parse(AdServer.adConf.seasonWinScore);
                if (configSeasonWinScore > 0) {
                    seasonWinScore = configSeasonWinScore;
                }
            }

            if (!string.IsNullOrEmpty(AdServer.adConf.seasonWinMoney))
            {
                int configSeasonWinMoney = int.Parse(AdServer.adConf.seasonWinMoney);
                if (configSeasonWinMoney > 0) {
                    seasonWinMoney = configSeasonWinMoney;
                }
            }

            if (!string.IsNullOrEmpty(AdServer.adConf.seasonLostScore))
            {
                int configSeasonLostScore = int.Parse(AdServer.adConf.seasonLostScore);
                if (configSeasonLostScore > 0) {
                    seasonLostScore = configSeasonLostScore;
                }
            }

            if (!string.IsNullOrEmpty(AdServer.adConf.seasonLostMoney))
            {
                int configSeasonLostMoney = int.Parse(AdServer.adConf.seasonLostMoney);
                if (configSeasonLostMoney > 0) {
                    seasonLostMoney = configSeasonLostMoney;
                }
            }
        }
        if (GameManager.Instance.gameState == GameState.GameStateWaiting)
        {
            int team = GameManager.Instance.GetSeasonTeam();
            playerTeam = team;
            // No team chosen yet: show the selection page, preceded once by last season's summary
            // when one is stored.
            if (team == 0)
            {
                if (!string.IsNullOrEmpty(SaveManager.Instance.seasonLastTime))
                {

                    Debug.Log(Convert.ToDateTime(SaveManager.Instance.seasonLastTime));
                    double diffDay = TimeUtil.GetDateDiff("day", 
                        Convert.ToDateTime(SaveManager.Instance.seasonLastTime), DateTime.Now);
                    // The summary is offered only within 13 days of the previous visit, measured
                    // in days by TimeUtil.GetDateDiff.
                    if (diffDay <= 13)
                    {
                        // Both a stored result and the show flag are needed; saving the flag as 0
                        // afterwards keeps the summary from appearing on later visits.
                        if ((SaveManager.Instance.seasonLastResult != 0) &&
                            (SaveManager.Instance.seasonShowLastSeason != 0))
                        {
                            
                            Debug.LogError(this.GetType()+"赛季结算页面");
                            lastSeasonResultObj.SetActive(true);
                            // A stored result of 1 names blue and any other nonzero value red; the
                            // player's team uses the same mapping.
                            lastSeasonWinTeam.text = SaveManager.Instance.seasonLastResult == 1 ? "Team blue Won" : "Team red Won";
                            lastSeasonPlayerTeam.text = SaveManager.Instance.seasonLastTeam == 1 ? "Blue" : "Red";
                            lastSeasonPlayerGames.text = SaveManager.Instance.seasonLastPlayerGames.ToString();
                            lastSeasonPlayerScore.text = SaveManager.Instance.seasonLastPlayerScore.ToString();

                            SaveManager.Instance.SaveSeasonShowLastSeason(0);
                        }
                    }

                    selectFreeNum.text = seasonDayGames.ToString();
                }
                else {
                    Debug.Log(SaveManager.Instance.seasonLastTime + "记录时间");
                    if ((SaveManager.Instance.seasonLastResult != 0) &&
                        (SaveManager.Instance.seasonShowLastSeason != 0)) {

                        Debug.LogError(this.GetType() + "赛季结算页面");
                        lastSeasonResultObj.SetActive(true);
                        lastSeasonWinTeam.text = SaveManager.Instance.seasonLastResult == 1 ? "Team blue Won" : "Team red Won";
                        lastSeasonPlayerTeam.text = SaveManager.Instance.seasonLastTeam == 1 ? "Blue" : "Red";
                        lastSeasonPlayerGames.text = SaveManager.Instance.seasonLastPlayerGames.ToString();
                        lastSeasonPlayerScore.text = SaveManager.Instance.seasonLastPlayerScore.ToString();

                        SaveManager.Instance.SaveSeasonShowLastSeason(0);
                    }

                    selectFreeNum.text = seasonDayGames.ToString();
                }
                // Records this visit so the next one can measure the 13-day window.
                SaveManager.Instance.SaveSeasonLastTime(DateTime.Now);
            }
            else
            {
                // A tie falls to the else branch and shows the mobster-win panel.
                if (SaveManager.Instance.seasonCopScore > SaveManager.Instance.seasonMobsterScore)
                {
                    readyCopWinObj.SetActive(true);
                    readyCopWinScore.text = SaveManager.Instance.seasonCopScore.ToString();
                    readyMobsterLostScore.text = SaveManager.Instance.seasonMobsterScore.ToString();
                }
                else
                {
                    readyMobsterWinObj.SetActive(true);
                    readyCopLostScore.text = SaveManager.Instance.seasonCopScore.ToString();
                    readyMobsterWinScore.text = SaveManager.Instance.seasonMobsterScore.ToString();
                }
                readyTeamText.text = SaveManager.Instance.seasonPlayerTeam == 1 ? "Blue" : "Red";
                readyPlayerScoreText.text = SaveManager.Instance.seasonPlayerScore.ToString();
                readyPlayerTotalGames.text = SaveManager.Instance.seasonPlayerTotalGames.ToString();
                Debug.Log("SeasonUI copScore:"+ SaveManager.Instance.seasonCopScore + " mobsterScore:" + SaveManager.Instance.seasonMobsterScore);
                // Free games left today. Once they are used up, the beetle button is replaced by
                // the video button if an ad is loaded, or by the failed button if not, and the
                // count is shown as 0; e.g. 5 allowed and 7 played gives -2, displayed as 0.
                int remainGames = seasonDayGames - SaveManager.Instance.seasonPlayerTodayGames;
                if (remainGames <= 0)
                {
                    readyBeetleButton.SetActive(false);
                    if (AdsManager.Instance.IsRewardVideoLoaded())
                    {
                        readyVideoButton.SetActive(true);
                        readyVideoFailedButton.SetActive(false);
                    }
                    else {
                        readyVideoFailedButton.SetActive(true);
                        readyVideoButton.SetActive(false);
                    }
                        
                    remainGames = 0;
                }
                readyRemainGames.text = remainGames.ToString();
            }
            // The countdown target is 23:59:59 on the date TimeUtil.GetCurrentSunday returns,
            // converted to whole seconds from now.
            System.DateTime currentSunday = TimeUtil.GetCurrentSunday();
            System.DateTime expireDate = Convert.ToDateTime(currentSunday.ToString("yyy-MM-dd") + " 23:59:59");
            countDownSecond = (int)TimeUtil.GetDateDiff("second", TimeUtil.GetNowDateTime(),expireDate);
        }

        if (GameManager.Instance.gameState == GameState.GameStateReadying)
        {
            // Clears the live match scores before a new season round starts.
            GameManager.Instance.seasonCopScore = 0;
            GameManager.Instance.seasonMobsterScore = 0;
        }

        if (GameManager.Instance.gameState == GameState.GameStateResult)
        {
            bool winFlag = true;
            // Ties go to the cop side: cops win when their score is greater or equal, and mobsters
            // win only when strictly ahead.
            if (CarsController.Instance.playerCar.GetComponent<Car>().gameSeasonRole == GameSeasonRole.Cop)
            {
                resultPlayerTeam.text = "Cop";
                if (GameManager.Instance.GetSeasonCopScore() >= GameManager.Instance.GetSeasonMobsterScore())
                {
                    resultVictory.SetActive(true);
                    // Tag 1 later shows the win "no thanks" button and tag 2 the loss one, both
                    // after the coroutine's delay.
                    StartCoroutine(WaitNoThanks(1));
                }
                else
                {
                    winFlag = false;
                    resultDefeate.SetActive(true);
                    StartCoroutine(WaitNoThanks(2));
                }
            }
            else
            {
                resultPlayerTeam.text = "Mobster";
                if (GameManager.Instance.GetSeasonCopScore() >= GameManager.Instance.GetSeasonMobsterScore())
                {
                    winFlag = false;
                    resultDefeate.SetActive(true);
                    StartCoroutine(WaitNoThanks(2));
                }
                else
                {
                    resultVictory.SetActive(true);
                    StartCoroutine(WaitNoThanks(1));
                }
            }

           

            // Stores the reward pair for this outcome so the ad handlers in Update can grant the
            // same amounts again.
            if (winFlag)
            {
                rewardScore = seasonWinScore;
                rewardMoney = seasonWinMoney;
                resultWinRewardScore.text = rewardScore.ToString();
                resultWinRewardMoney.text = rewardMoney.ToString();
            }
            else
            {
                rewardScore = seasonLostScore;
                rewardMoney = seasonLostMoney;
                resultLostRewardScore.text = rewardScore.ToString();
                resultLostRewardMoney.text = rewardMoney.ToString();
            }
            StatServer.Instance.EndGame(3, winFlag ? 1 : 0);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.Instance.gameState == GameState.GameStateWaiting)
        {
            checkTime += Time.deltaTime;
            // Resetting to zero instead of subtracting one second drops the frame's overshoot, so
            // each tick waits at least a full second.
            if (checkTime >= 1)
            {
                checkTime = 0f;

                countDownSecond -= 1;


                // Splits the remaining seconds into parts; e.g. 93784 gives 1 day, 2 hours, 3
                // minutes and 4 seconds, shown as "1 day 02:03:04". Ten days or more show the bare
                // number without " day".
                int intDay = countDownSecond / (3600 * 24);
                string day = intDay >= 10 ? intDay.ToString() : ((intDay == 0) ? "0 day" : intDay + " day");
                int intHour = (countDownSecond / 3600) % 24;
                string hour = intHour >= 10 ? intHour.ToString() : ((intHour == 0) ? "00" : "0" + intHour);
                int intMinute = (countDownSecond / 60) % 60;
                string minute = intMinute >= 10 ? intMinute.ToString() : ((intMinute == 0) ? "00" : "0" + intMinute);
                int intSecond = countDownSecond % 60;
                string second = intSecond >= 10 ? intSecond.ToString() : ((intSecond == 0) ? "00" : "0" + intSecond);
                string countDown = string.Format("{0} {1}:{2}:{3}", day, hour, minute, second);

                // Writes to whichever countdown text belongs to the page Start opened.
                if (playerTeam != 0)
                {
                    readyCountDown.text = "The season ends in " + countDown;
                }
                else
                {
                    selectCountDown.text = "The season ends in " + countDown;
                }
            }

            if (playerTeam != 0) {
                // Waits for the free-play video requested in VideoSeasonGame: result 1 starts the
                // game, result 2 drops the request, and any other value keeps polling next frame.
                if (freePlayReward)
                {
                    if (AdsManager.Instance.GetRewardResult() == 1)
                    {
                        freePlayReward = false;
                        StatServer.Instance.AdVideoSucc(1);
                        Debug.Log("进入失败");
                        BeginSeasonGame();
                    }
                    else if (AdsManager.Instance.GetRewardResult() == 2)
                    {
                        freePlayReward = false;
                    }
                }

                
            }
        }

        if (GameManager.Instance.gameState == GameState.GameStatePlaying)
        {
            // A negative remaining time is displayed as 0.
            playingTime.text = GameManager.Instance.leftTime > 0 ? GameManager.Instance.leftTime.ToString() : "0";
        }

        if (GameManager.Instance.gameState == GameState.GameStateResult)
        {
            if (winVideoScoreReward)
            {
                // While the request is pending, a loaded ad hides the score button.
                if (AdsManager.Instance.IsRewardVideoLoaded() )
                {
                    winVideoScore.SetActive(false);
                }
                // Result 1 adds the bonus to the player's saved season score and to the player's
                // team in GameManager, then shows double the base score, e.g. 10 becomes "20".
                if (AdsManager.Instance.GetRewardResult() == 1)
                {
                    StatServer.Instance.AdVideoSucc(3);
                    winVideoScoreReward = false;
                    SaveManager.Instance.SaveSeasonPlayerScore(SaveManager.Instance.seasonPlayerScore + rewardScore);
                    if (CarsController.Instance.playerCar.GetComponent<Car>().gameSeasonRole == GameSeasonRole.Cop)
                    {
                        GameManager.Instance.UpdateSeasonTeamScore(rewardScore, 0);
                    }
                    else
                    {
                        GameManager.Instance.UpdateSeasonTeamScore(0, rewardScore);
                    }
                    resultWinRewardScore.text = (rewardScore * 2).ToString();
                    // Continues only when the money button is no longer active, i.e. already used
                    // or hidden, so both bonuses can be claimed before leaving.
                    if (!winVideoMoney.activeSelf)
                    {
                        GameManager.Instance.dontShowInterstitial = true;
                        ContinueAction();
                    }
                }
                else if (AdsManager.Instance.GetRewardResult() == 2)
                {
                    winVideoScoreReward = false;
                }
            }
        }

        // Unlike the score check, this block and the loss block below run in any game state, not
        // only the result state.
        if (winVideoMoneyReward)
        {
            if ( AdsManager.Instance.IsRewardVideoLoaded() )
            {
                winVideoMoney.SetActive(false);
            }

            if (AdsManager.Instance.GetRewardResult() == 1)
            {
                StatServer.Instance.AdVideoSucc(4);
                winVideoMoneyReward = false;
                // Adds the money bonus to the saved balance and shows it doubled; leaving waits
                // until the score button is also inactive.
                SaveManager.Instance.SaveMoneyCount(SaveManager.Instance.moneyCount + rewardMoney);
                StatServer.Instance.GoldOut(2, rewardMoney);
                resultWinRewardMoney.text = (rewardMoney * 2).ToString();
                if (!winVideoScore.activeSelf)
                {
                    GameManager.Instance.dontShowInterstitial = true;
                    ContinueAction();
                }
            }
            else if (AdsManager.Instance.GetRewardResult() == 2)
            {
                winVideoMoneyReward = false;
            }
        }

        // The loss video grants both the score and the money bonus, then continues straight away.
        if (lostVideoMoneyReward)
        {
            if ( AdsManager.Instance.IsRewardVideoLoaded() )
            {
                lostVideoMoney.SetActive(false);
            }

            if (AdsManager.Instance.GetRewardResult() == 1)
            {
                StatServer.Instance.AdVideoSucc(2);
                lostVideoMoneyReward = false;
                SaveManager.Instance.SaveSeasonPlayerScore(SaveManager.Instance.seasonPlayerScore + rewardScore);
                if (CarsController.Instance.playerCar.GetComponent<Car>().gameSeasonRole == GameSeasonRole.Cop)
                {
                    GameManager.Instance.UpdateSeasonTeamScore(rewardScore, 0);
                }
                else
                {
                    GameManager.Instance.UpdateSeasonTeamScore(0, rewardScore);
                }
                SaveManager.Instance.SaveMoneyCount(SaveManager.Instance.moneyCount + rewardMoney);
                StatServer.Instance.GoldOut(3, rewardMoney);
                GameManager.Instance.dontShowInterstitial = true;
                ContinueAction();
            }
            else if (AdsManager.Instance.GetRewardResult() == 2)
            {
                lostVideoMoneyReward = false;
            }
        }
        
    }

    void OnEnable()
    {
        // Refreshes the playing display when the panel reappears mid-match; only the mobster text
        // carries the "SCORE: " prefix, matching AddMobsterScore.
        if (GameManager.Instance.gameState == GameState.GameStatePlaying)
        {
            playingTime.text = GameManager.Instance.leftTime.ToString();
            playingCopScore.text = GameManager.Instance.GetSeasonCopScore().ToString();
            playingMobsterScore.text = "SCORE: " + GameManager.Instance.GetSeasonMobsterScore().ToString();
        }
    }

    /// <summary>
    /// Adds one point to the cop side and redraws its score text.
    /// </summary>
    public void AddCopScore()
    {
        GameManager.Instance.AddSeasonCopScore(1);
        playingCopScore.text = GameManager.Instance.GetSeasonCopScore().ToString();
    }

    public void AddMobsterScore()
    {
        GameManager.Instance.AddSeasonMobsterScore(1);
        // The point is added even when the playing text is not assigned; the null check skips only
        // the redraw.
        if ( playingMobsterScore != null )
        	playingMobsterScore.text = "SCORE: " + GameManager.Instance.GetSeasonMobsterScore().ToString();
    }

    public void CloseSeasonSelect()
    {
        UIManager.Instance.CloseSeasonSelect();
    }

    public void CloseSeasonReady()
    {
        UIManager.Instance.CloseSeasonReady();
    }

    public void ShowSelectCop()
    {
        selectCop.SetActive(true);
    }

    public void ColseSelectCop()
    {
        selectCop.SetActive(false);
    }

    public void ShowSelectMobster()
    {
        selectMobster.SetActive(true);
    }

    public void ColseSelectMobster()
    {
        selectMobster.SetActive(false);
    }

    /// <summary>
    /// Only teams 1 and 2 are accepted, and other values are logged and ignored. The ready page
    /// later shows the saved team as Blue for 1 and Red otherwise.
    /// </summary>
    public void SelectTeamAction(int team)
    {
        Debug.Log("team:" + team);
        if (team == 1 || team == 2)
        {
            SaveManager.Instance.SaveSeasonPlayerTeam(team);
            UIManager.Instance.CloseSeasonSelect();
            UIManager.Instance.ShowSeasonReady();
            // Last play time is stored as Unix time, the same form BeginSeasonGame checks with
            // TimeUtil.isToday.
            SaveManager.Instance.SaveSeasonLastPlayTime(TimeUtil.GetNowUnixTime());
        }
    }

    /// <summary>
    /// Leaves season mode by switching to normal mode and raising UIManager's continue flag; Update
    /// calls it once the ad rewards are granted.
    /// </summary>
    public void ContinueAction()
    {
        GameManager.Instance.gameMode = GameMode.GameModeNormal;
        UIManager.Instance.hasContinue = true;
    }

    /// <summary>
    /// Delays the "no thanks" button by two seconds; tag 1 shows the win button and any other tag
    /// the loss one.
    /// </summary>
    IEnumerator WaitNoThanks(int tag)
    {
        yield return new WaitForSeconds(2);
        if (tag == 1)
        {
            winNoThanks.SetActive(true);
        }
        else
        {
            lostNoThanks.SetActive(true);
        }
    }

    /// <summary>
    /// Starts a round: builds the scene, closes the ready page, sets season mode and a round length
    /// taken from seasonTime, and updates the play counters.
    /// </summary>
    public void BeginSeasonGame()
    {
        GameManager.Instance.CreateSeasonScene();
        UIManager.Instance.CloseSeasonReady();
        StatServer.Instance.BeginGame(3);
        GameManager.Instance.gameMode = GameMode.GameModeSeason;
        GameManager.Instance.leftTime = seasonTime;
        UIManager.Instance.hasReady = true;
        // This today check must run before the last play time is overwritten below, or it would
        // always see today; a first game on a new day resets the daily count to 1.
        if (TimeUtil.isToday(SaveManager.Instance.seasonLastPlayTime.ToString()))
        {
            SaveManager.Instance.SaveSeasonPlayerTodayGames(SaveManager.Instance.seasonPlayerTodayGames + 1);
        }
        else
        {
            SaveManager.Instance.SaveSeasonPlayerTodayGames(1);
        }
        SaveManager.Instance.SaveSeasonPlayerTotalGames(SaveManager.Instance.seasonPlayerTotalGames + 1);
        SaveManager.Instance.SaveSeasonLastPlayTime(TimeUtil.GetNowUnixTime());
        GameManager.Instance.showSeasonPage = true;
    }


    /// <summary>
    /// Requests the free-play video and sets the flag that Update polls. With an ad loaded, the
    /// button is disabled and shows a loading label; otherwise the failed button replaces it and
    /// the network notice appears once.
    /// </summary>
    public void VideoSeasonGame()
    {
        Debug.Log("VideoSeasonGame Click!");
        AdsManager.Instance.ShowRewardVideo();
        freePlayReward = true;
        StatServer.Instance.AdVideo(1);
        if (AdsManager.Instance.IsRewardVideoLoaded())
        {
            readyVideoButton.GetComponent<Button>().enabled = false;
            readyVideoButton.GetComponentInChildren<Text>().text = "Loading.....";
        }
        else
        {
            readyVideoButton.SetActive(false);
            readyVideoFailedButton.SetActive(true);
            if (showNetwork) {
                readyNetworkObj.SetActive(true);
                showNetwork = false;
            }
        }
    }

    /// <summary>
    /// Each of these three handlers requests a reward video and sets the flag whose result Update
    /// checks; the ad result, not this call, decides the bonus.
    /// </summary>
    public void WinVideoScoreAction()
    {
        AdsManager.Instance.ShowRewardVideo();
        winVideoScoreReward = true;
        StatServer.Instance.AdVideo(3);
    }

    public void WinVideoMoneyAction()
    {
        AdsManager.Instance.ShowRewardVideo();
        winVideoMoneyReward = true;
        StatServer.Instance.AdVideo(4);
    }

    public void LostVideoMoneyAction()
    {
        AdsManager.Instance.ShowRewardVideo();
        lostVideoMoneyReward = true;
        StatServer.Instance.AdVideo(2);
    }




}
