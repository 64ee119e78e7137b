using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

/// <summary>Jobs B8–B12 through the example (menu → map → level 1 → start → GO; endless: the map's
/// endless button → rank list start → GO), and the bottle, endless score and HP rules they rest on.</summary>
public class BubblePlayTests
{
    const string Start = "wait 5; tap Main Camera/Weicome/main/buttons/play; wait 4; tap Main Camera/MainMap/levels/view/scroll/level1/btn; wait 2; "
        + "tap Main Camera/LevelGamePanel/panel/start/btns/start; wait 6; tap Main Camera/GamePlay/player/ring/go; wait 3; ";
    const string Bubble = "Main Camera/GamePlay/player";
    const string Endless = "wait 5; tap Main Camera/Weicome/main/buttons/play; wait 4; tap Main Camera/MainMap/top; wait 1; tap Main Camera/MainMap/ship/endless; wait 3; "
        + "tap Main Camera/RankList/start; wait 8; tap Main Camera/GamePlay/player/ring/go; ";

    static string Prefs(string strengthTime = "12/14/2026 10:00:00")
    {
        string p = PlayerRun.NewPrefs();
        File.WriteAllText(p, "{\"isNewPlayer\":1,\"user\":\"{\\\"user_id\\\":\\\"default\\\",\\\"nickname\\\":\\\"\\\",\\\"strength\\\":100,\\\"strength_ceiling\\\":100,"
            + "\\\"strength_time\\\":\\\"" + strengthTime + "\\\",\\\"diamonds\\\":100,\\\"current_level\\\":1,\\\"bubbles\\\":\\\"0,1,2,3,4,5,6,7\\\"}\"}");
        return p;
    }

    [Fact]
    public void B8_StarsInTheLaneFillTheBottle()
    {
        string o = PlayerRun.Run("bubble", Start + "wait 4; show Main Camera/InGameStatis", Prefs());
        Assert.Contains("condition \"6  /  12\"", o);
    }

    [Fact]
    public void B9_ObstacleTakesTheHp_ReviveForDiamonds_ThenRefuse()
    {
        string p = Prefs();
        string o = PlayerRun.Run("bubble", Start + $"drag {Bubble} -400 0; wait 8; show Main Camera/Revice; tap Main Camera/Revice/choose/revive; wait 3; show Main Camera/Revice; prefs", p);
        Assert.Contains("price \"20\"", o);
        Assert.Contains("no object: Main Camera/Revice", o);
        Assert.Contains("\"diamonds\":80", o);
    }

    [Fact]
    public void B11_LevelPassed_RewardBox_NextLevelSaved()
    {
        string o = PlayerRun.Run("bubble", Start + "wait 18; show Main Camera/PassLevel; tap Main Camera/PassLevel/bottle1; wait 3; tap Main Camera/PassLevel/statistic/reward/fish; wait 8; prefs", Prefs());
        Assert.Contains("star2 sprite:u_star", o);
        Assert.Contains("\"current_level\":2", o);
        Assert.Matches("userItems=.*(laji_|\"f1\")", o);
    }

    [Fact]
    public void B11_MissedStarsFailTheLevel_NothingOpens()
    {
        string o = PlayerRun.Run("bubble", Start + $"drag {Bubble} 400 0; wait 18; show Main Camera/PassLevel; prefs", Prefs());
        Assert.Contains("fail \"Level failed\"", o);
        Assert.DoesNotContain("NullReferenceException", o);
        Assert.Contains("\"current_level\":1", o);
    }

    [Fact]
    public void B12_EndlessFromTheRankListCosts20Strength_StarsScore()
    {
        string o = PlayerRun.Run("bubble", Endless + "wait 5; show Main Camera/InGameStatis; prefs", Prefs("1/1/2030 00:00:00"));
        Assert.Contains("\"strength\":80", o);
        Assert.Matches("score \"[1-9]\\d*\"", o);
    }

    [Fact]
    public void B10_EndlessObstacle_RefuseRevive_SettlementShowsScoreBestTickets_SubmitsScore()
    {
        string o = PlayerRun.Run("bubble", Endless + "wait 8; tap Main Camera/Revice/choose/close; wait 3; show Main Camera/Settlement; "
            + "tap Main Camera/Settlement/info/submit/ok; wait 1; prefs", Prefs());
        int score = int.Parse(Regex.Match(o, "score \"(\\d+)\"").Groups[1].Value);
        Assert.True(score > 0);
        Assert.Contains("best \"NEW BEST\"", o);
        Assert.Contains($"tickets \"{score / 10}\"", o);
        Assert.Contains($"\"scores\":{score},", o);
        Assert.Contains($"comitScores.html?userId=default&scores={score}", o);
    }

    class Heard : IPanel
    {
        public int n;
        public IList<string> noticeList() => new List<string> { "refresh_rewardbox" };
        public void receiveNotice(INotification notification) => n++;
    }

    static InGameStatisScript Statis(bool endless)
    {
        GameData.gameModelLimit = endless;
        GameData.init();
        GameData.currentGameLevel = 99;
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
        for (int i = 0; i < 10; i++)
        {
            s.receiveNotice(new Notification("score_add", 20));
            evaluation[i] = GameData.evaluation;
        }
        Assert.Equal(new[] { 0, 0, 0, 0, 1, 1, 1, 1, 2, 3 }, evaluation);
        Assert.True(GameData.isAllClear && s.bottleState.max.activeSelf && !s.conditionLabel.gameObject.activeSelf);

        var heard = new Heard();
        new MediatorCreate(heard);
        s = Statis(true);
        Assert.False(s.bottleState.gameObject.activeSelf);
        foreach (int add in new[] { 2900, 200, 1300, 200 })
            s.receiveNotice(new Notification("score_add", add));
        Assert.Equal("4600", s.score.text);
        Assert.Equal(2, heard.n);
        GameData.gameModelLimit = false;
    }

    [Fact]
    public void HpIsRestoredOnlyWithTheHitEffect_UpToTwo()
    {
        var go = new GameObject("bubble");
        go.SetActive(false);
        go.AddComponent<SphereCollider>();
        var b = go.AddComponent<BubbleCtrl>();
        b.bubbleView = new GameObject("view").transform;
        go.SetActive(true);
        BuffData.HP = 1;
        b.restoreHealth();
        Assert.Equal(1, BuffData.HP);
        b.effectBody = new GameObject("effect");
        b.restoreHealth();
        b.restoreHealth();
        Assert.Equal(2, BuffData.HP);
    }
}
