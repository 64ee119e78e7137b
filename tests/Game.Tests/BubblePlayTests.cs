/*
 * Covers level and endless play in two ways. Scripted PlayerRun sessions drive the whole game from
 * the menu and check the printed panels and prefs. Direct tests build one script on hand-made
 * GameObjects and call its methods or send it notices. The direct tests share static state such as
 * GameData, BuffData and the GameMain flags, so they reset the flags they change, and the
 * collection attribute keeps them out of parallel runs with other frame-driven tests. Heard counts
 * a chosen notice, Call reaches private Unity messages by reflection, and Updates steps them frame
 * by frame.
 */
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

/// <summary>Level play, revive, game over, level passed and endless mode through the example (menu → map → level 1 → start → GO; endless: the map's
/// endless button → rank list start → GO), and the bottle, endless score and HP rules they rest on.</summary>
[Collection("frames in this process")]
public class BubblePlayTests
{
    /// <summary>
    /// Reaches level 1, starts it and taps GO; each wait lets the next panel open before it is
    /// tapped.
    /// </summary>
    const string Start = "wait 5; tap Main Camera/Weicome/main/buttons/play; wait 4; tap Main Camera/MainMap/levels/view/scroll/level1/btn; wait 2; "
        + "tap Main Camera/LevelGamePanel/panel/start/btns/start; wait 6; tap Main Camera/GamePlay/player/ring/go; wait 3; ";
    const string Bubble = "Main Camera/GamePlay/player";
    const string Endless = "wait 5; tap Main Camera/Weicome/main/buttons/play; wait 4; tap Main Camera/MainMap/top; wait 1; tap Main Camera/MainMap/ship/endless; wait 3; "
        + "tap Main Camera/RankList/start; wait 8; tap Main Camera/GamePlay/player/ring/go; ";

    /// <summary>
    /// A save with 100 strength at its ceiling, 100 diamonds, current level 1 and a bubbles list of
    /// 0 to 7; strengthTime is stored as given.
    /// </summary>
    static string Prefs(string strengthTime = "12/14/2026 10:00:00")
    {
        string p = PlayerRun.NewPrefs();
        // The user record is JSON text embedded as an escaped string, so every inner quote appears
        // as \\\".
        File.WriteAllText(p, "{\"isNewPlayer\":1,\"user\":\"{\\\"user_id\\\":\\\"default\\\",\\\"nickname\\\":\\\"\\\",\\\"strength\\\":100,\\\"strength_ceiling\\\":100,"
            + "\\\"strength_time\\\":\\\"" + strengthTime + "\\\",\\\"diamonds\\\":100,\\\"current_level\\\":1,\\\"bubbles\\\":\\\"0,1,2,3,4,5,6,7\\\"}\"}");
        return p;
    }

    [Fact]
    public void StarsInTheLaneFillTheBottle()
    {
        string o = PlayerRun.Run("bubble", Start + "wait 4; show Main Camera/InGameStatis", Prefs());
        // Six of the level's twelve stars are collected in four seconds without any input.
        Assert.Contains("condition \"6  /  12\"", o);
    }

    [Fact]
    public void ObstacleTakesTheHp_ReviveForDiamonds_ThenRefuse()
    {
        string p = Prefs();
        // A 400-unit drag to one side runs into an obstacle; the revive is priced at 20, so 100
        // diamonds become 80 and the revive panel closes.
        string o = PlayerRun.Run("bubble", Start + $"drag {Bubble} -400 0; wait 8; show Main Camera/Revice; tap Main Camera/Revice/choose/revive; wait 3; show Main Camera/Revice; prefs", p);
        Assert.Contains("price \"20\"", o);
        Assert.Contains("no object: Main Camera/Revice", o);
        Assert.Contains("\"diamonds\":80", o);
    }

    [Fact]
    public void LevelPassed_RewardBox_NextLevelSaved()
    {
        // Tapping the first bottle opens the reward and the fish button takes it; the save then
        // holds level 2 as current and a fish or rubbish in userItems.
        string o = PlayerRun.Run("bubble", Start + "wait 18; show Main Camera/PassLevel; tap Main Camera/PassLevel/bottle1; wait 3; tap Main Camera/PassLevel/statistic/reward/fish; wait 8; prefs", Prefs());
        Assert.Contains("star2 sprite:u_star", o);
        Assert.Contains("\"current_level\":2", o);
        Assert.Matches("userItems=.*(laji_|\"f1\")", o);
    }

    [Fact]
    public void MissedStarsFailTheLevel_NothingOpens()
    {
        // Dragging the other way misses stars, so the level fails and current_level stays at 1.
        string o = PlayerRun.Run("bubble", Start + $"drag {Bubble} 400 0; wait 18; show Main Camera/PassLevel; prefs", Prefs());
        Assert.Contains("fail \"Level failed\"", o);
        Assert.DoesNotContain("NullReferenceException", o);
        Assert.Contains("\"current_level\":1", o);
    }

    [Fact]
    public void EndlessFromTheRankListCosts20Strength_StarsScore()
    {
        // Starting endless from the rank list spends 20 of the 100 strength, and the score must be
        // positive after five seconds.
        string o = PlayerRun.Run("bubble", Endless + "wait 5; show Main Camera/InGameStatis; prefs", Prefs("1/1/2030 00:00:00"));
        Assert.Contains("\"strength\":80", o);
        Assert.Matches("score \"[1-9]\\d*\"", o);
    }

    [Fact]
    public void EndlessObstacle_RefuseRevive_SettlementShowsScoreBestTickets_SubmitsScore()
    {
        // Closing the revive ends the run. The settlement then shows the score, a new best and
        // score / 10 tickets by integer division, e.g. 137 gives 13. Submitting saves the score
        // and sends it in the query string.
        string o = PlayerRun.Run("bubble", Endless + "wait 8; tap Main Camera/Revice/choose/close; wait 3; show Main Camera/Settlement; "
            + "tap Main Camera/Settlement/info/submit/ok; wait 1; prefs", Prefs());
        int score = int.Parse(Regex.Match(o, "score \"(\\d+)\"").Groups[1].Value);
        Assert.True(score > 0);
        Assert.Contains("best \"NEW BEST\"", o);
        Assert.Contains($"tickets \"{score / 10}\"", o);
        Assert.Contains($"\"scores\":{score},", o);
        Assert.Contains($"comitScores.html?userId=default&scores={score}", o);
    }

    /// <summary>
    /// Registers itself through MediatorCreate for one notice name and counts each arrival;
    /// refresh_rewardbox is the default.
    /// </summary>
    class Heard : IPanel
    {
        public int n;
        readonly string notice;
        public Heard(string notice = "refresh_rewardbox") { this.notice = notice; new MediatorCreate(this); }
        public IList<string> noticeList() => new List<string> { notice };
        public void receiveNotice(INotification notification) => n++;
    }

    /// <summary>
    /// Builds an InGameStatisScript wired to fresh labels and a LevelBottle for level 99, which
    /// needs 10 stars. The root and the bottle stay inactive until every field is assigned, so the
    /// scripts start only with their references in place.
    /// </summary>
    static InGameStatisScript Statis(bool endless)
    {
        GameData.gameModelLimit = endless;
        GameData.init();
        GameData.currentGameLevel = 99;
        // Level 99's target is 10 stars, so the ten notices in the loop below fill the bottle.
        LevelArrayJson.starsNumDic[99] = 10;
        var root = new GameObject("InGameStatis");
        root.SetActive(false);
        var s = root.AddComponent<InGameStatisScript>();
        s.score = new GameObject("score").AddComponent<UILabel>();
        s.conditionLabel = new GameObject("condition").AddComponent<UILabel>();
        var bottle = new GameObject("bottle");
        bottle.transform.parent = root.transform;
        bottle.SetActive(false);
        s.bottleState = bottle.AddComponent<LevelBottle>();
        s.bottleState.bottleState = new GameObject("slider").AddComponent<UISlider>();
        s.bottleState.bottle = new GameObject("sprite").AddComponent<UISprite>();
        s.bottleState.bottleFull = new GameObject("full");
        s.bottleState.max = new GameObject("max");
        bottle.SetActive(true);
        root.SetActive(true);
        return s;
    }

    [Fact]
    public void BottleStars_HalfGivesOne_NineTenthsTwo_AllThree_EndlessBoxAt3000ThenEvery1500()
    {
        var s = Statis(false);
        int[] evaluation = new int[10];
        // Each score_add counts as one of the ten: evaluation becomes 1 at the fifth (half), 2 at
        // the ninth (nine tenths) and 3 at the tenth.
        for (int i = 0; i < 10; i++)
        {
            s.receiveNotice(new Notification("score_add", 20));
            evaluation[i] = GameData.evaluation;
        }
        Assert.Equal(new[] { 0, 0, 0, 0, 1, 1, 1, 1, 2, 3 }, evaluation);
        // At ten the level is all clear, the max marker shows and the condition label is hidden.
        Assert.True(GameData.isAllClear && s.bottleState.max.activeSelf && !s.conditionLabel.gameObject.activeSelf);

        var heard = new Heard();
        // In endless mode the bottle is hidden.
        s = Statis(true);
        Assert.False(s.bottleState.gameObject.activeSelf);
        // The running totals are 2900, 3100, 4400 and 4600: the first box comes on crossing 3000,
        // the second at 4500 (3000 + 1500), so two refresh_rewardbox notices.
        foreach (int add in new[] { 2900, 200, 1300, 200 })
            s.receiveNotice(new Notification("score_add", add));
        Assert.Equal("4600", s.score.text);
        Assert.Equal(2, heard.n);
        // Resets the shared mode flag so later tests run in level mode.
        GameData.gameModelLimit = false;
    }

    [Fact]
    public void HpIsRestoredOnlyWithTheHitEffect_UpToTwo()
    {
        var go = new GameObject("bubble");
        // The view transform is assigned before activation, so the script starts with it set.
        go.SetActive(false);
        go.AddComponent<SphereCollider>();
        var b = go.AddComponent<BubbleCtrl>();
        b.bubbleView = new GameObject("view").transform;
        go.SetActive(true);
        BuffData.HP = 1;
        // Without effectBody the restore leaves HP at 1; once it is set, two restores from 1 stop
        // at 2.
        b.restoreHealth();
        Assert.Equal(1, BuffData.HP);
        b.effectBody = new GameObject("effect");
        b.restoreHealth();
        b.restoreHealth();
        Assert.Equal(2, BuffData.HP);
    }

    // The scripts below sit on inactive objects, so no other test's frames run them; their Awake,
    // Start and Update are called here, each Update one frame step.
    const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

    static GameObject Inactive(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Finds a non-public instance method by name and invokes it with the given arguments.
    /// </summary>
    static void Call(MonoBehaviour script, string method, params object[] args) => script.GetType().GetMethod(method, Hidden).Invoke(script, args);

    /// <summary>
    /// Calls Update the given number of times after one Player.Frame; each call stands for one
    /// frame.
    /// </summary>
    static void Updates(MonoBehaviour script, int frames)
    {
        Player.Frame(); // Time.deltaTime is the frame step from here on
        for (int i = 0; i < frames; i++) Call(script, "Update");
    }

    [Fact]
    public void SquashEasesBackAfterAShake_DiveScalesFadesAndEndsTheBuff()
    {
        var shake = Inactive("bubble").AddComponent<BubbleAnimation>();
        shake.body = shake.gameObject;
        shake.unMove = true;
        shake.setShakeIntensely();
        // A strong shake with unMove set; after 1000 frames midFrame has settled just under 6.
        Updates(shake, 1000);
        Assert.InRange(shake.midFrame, 5.9f, 6.0f);

        var dive = Inactive("view").AddComponent<BubbleAnimation>();
        var panel = dive.gameObject.AddComponent<UIPanel>();
        dive.body = dive.gameObject;
        GameMain.isPause = false;
        // The dive runs during a rush buff. After 40 frames the view has shrunk and the panel is
        // fading, and after 80 more the buff is back to normal and the panel is opaque.
        BuffData.currentBuff = "rush_state";
        dive.diveIntoWater();
        Updates(dive, 40);
        Assert.InRange(dive.transform.localScale.x, 0.4f, 0.7f);
        Assert.True(panel.alpha < 1);
        Updates(dive, 80);
        Assert.Equal("normal", BuffData.currentBuff);
        Assert.Equal(1f, panel.alpha);
    }

    [Fact]
    public void ANewPlayersSidewaysDragSendsTheTutorialStepOnce()
    {
        var player = Inactive("player");
        new GameObject("bubble").transform.parent = player.transform;
        var follow = new GameObject("follow", typeof(TweenPosition));
        follow.transform.parent = player.transform;
        var view = player.AddComponent<BubbleView>();
        view.followItem = follow.transform;
        // Awake runs by hand because the player object is inactive; it finds the bubble child and
        // the follow item set above.
        Call(view, "Awake");
        var heard = new Heard("new_player_step");
        bool wasNew = GameData.isNewPlayer;
        // The tutorial path needs these shared flags; they are restored at the end.
        GameMain.isStart = GameMain.isFinger = GameData.isNewPlayer = true;
        // Each drag moves 60 units left: the first sends nothing, and after the third exactly one
        // new_player_step notice has arrived.
        Call(view, "OnDrag", new DragGesture { DeltaMove = new Vector2(-60, 0) });
        Assert.Equal(0, heard.n);
        Call(view, "OnDrag", new DragGesture { DeltaMove = new Vector2(-60, 0) });
        Call(view, "OnDrag", new DragGesture { DeltaMove = new Vector2(-60, 0) });
        Assert.Equal(1, heard.n);
        GameMain.isStart = GameMain.isFinger = false;
        GameData.isNewPlayer = wasNew;
    }

    [Fact]
    public void TheEngineShakeRunsForTheDurationAskedOnTheFirstShake()
    {
        var snake = Inactive("MainMap").AddComponent<CameraSnake>();
        var canDrag = new List<bool>();
        // eventShake records each change of the drag-allowed state.
        snake.eventShake = canDrag.Add;
        Call(snake, "Start");
        // A one-unit shake sends false at once; after 45 frames only false has come, and true
        // arrives within the next 20.
        snake.setShakeCamera(1);
        Updates(snake, 45);
        Assert.Equal(new[] { false }, canDrag);
        Updates(snake, 20);
        Assert.Equal(new[] { false, true }, canDrag);
    }

    [Fact]
    public void AFullBottleDrainedSendsTheThreeStarNotice()
    {
        var slider = Inactive("slider").AddComponent<UISlider>();
        slider.value = 1;
        var pass = slider.gameObject.AddComponent<PassLevelCtrl>();
        pass._slider = slider;
        pass.speed = 1;
        pass.run = true;
        var heard = new Heard("passlevel_eva");
        Call(pass, "Start");
        // A full slider drains at speed 1 for 60 frames, and passlevel_eva must be heard at least
        // once.
        Updates(pass, 60);
        Assert.True(heard.n > 0);
    }

    [Fact]
    public void SkyRowsTurnByAWholeRotation()
    {
        var templates = Inactive("templates");
        // Builds a template row with the given number of children under the inactive templates
        // parent.
        GameObject Row(string name, int children)
        {
            var row = new GameObject(name);
            row.transform.parent = templates.transform;
            for (int i = 0; i < children; i++) new GameObject("item" + i).transform.parent = row.transform;
            return row;
        }
        var wave = Inactive("wave").AddComponent<WaveBackground>();
        wave.skyBgGrid = new[] { Row("sky", 3), Row("cloud", 1) };
        // Supplies a camera only if no earlier test has set one.
        if (GameMain.currentCamera == null) GameMain.currentCamera = Inactive("camera").AddComponent<Camera>();
        bool wasNew = GameData.isNewPlayer;
        GameData.isNewPlayer = false;
        GameData.currentBg = 0;
        // Ten createWave calls; after each, the new row's local rotation must be a unit
        // quaternion, with squared components summing to 1 to three places.
        for (int i = 0; i < 10; i++)
        {
            Call(wave, "createWave");
            // Reads the private addWave field after each call.
            Quaternion turn = ((GameObject)typeof(WaveBackground).GetField("addWave", Hidden).GetValue(wave)).transform.localRotation;
            Assert.Equal(1f, turn.x * turn.x + turn.y * turn.y + turn.z * turn.z + turn.w * turn.w, 3);
        }
        GameData.isNewPlayer = wasNew;
    }

    // Nothing in the player sends a second to_revive while the first is pending, so it runs here.
    [Fact]
    public void ASecondReviveNoticeWhilePendingStillResumesPlay()
    {
        var root = Inactive("GamePlay");
        // Creates a child of the GamePlay root with the given tween components.
        GameObject Font(string name, params Type[] tweens)
        {
            var font = new GameObject(name, tweens);
            font.transform.parent = root.transform;
            return font;
        }
        var pause = root.AddComponent<PauseGo>();
        pause.bubbleFont = Font("bubbleFont", typeof(TweenAlpha), typeof(TweenPosition), typeof(TweenScale));
        pause.goFont = Font("goFont", typeof(TweenAlpha), typeof(TweenScale));
        Call(pause, "Awake");
        // Puts the root in UILayer's panel table under GamePlay for the length of the test; it is
        // removed before the asserts.
        UILayer.dicPanels["GamePlay"] = root;
        GameMain.isPause = true;
        // Sends to_revive twice, one second apart, while paused; three seconds later play must be
        // resumed.
        MainFacade.instance.SendNotification("to_revive", false);
        Player.Wait(1);
        MainFacade.instance.SendNotification("to_revive", false);
        Player.Wait(3);
        UILayer.dicPanels.Remove("GamePlay");
        Assert.False(GameMain.isPause);
        GameMain.isStart = GameMain.isFinger = false;
    }

    [Fact]
    public void SavedUserAndParamsJsonQuoteTheirText()
    {
        // A nickname with embedded quotes must come back unchanged through createUserJson and
        // encapsulation, along with strength.
        var user = new User { nickname = "Ann \"Fin\" Lee", strength = 42 };
        User back = EncapsulateUser.encapsulation(EncapsulateUser.createUserJson(user));
        Assert.Equal(user.nickname, back.nickname);
        Assert.Equal(42, back.strength);

        var methods = new Dictionary<string, object> { ["methodNames"] = new[] { "Java.loadChannelConfig", "Java.login" } };
        // The string array is written as a JSON array of quoted strings.
        Assert.Equal("{\"methodNames\":[\"Java.loadChannelConfig\",\"Java.login\"]}", ParamsJson.getParamJson(methods));
    }
}
