/*
 * Drives the bubble game through scripted taps in the player against a local backend from
 * Backend.Start, then checks the printed scene tree, the printed prefs and the backend's own
 * records. Each test seeds a returning player with Prefs, usually enters the map through Map, and
 * passes b.Url so the game's requests reach that backend; b.Route swaps the reply of one path to
 * force failures. Several tests run the player twice on one prefs file to prove a value survives a
 * restart or is read back from the server. The last two tests run without a backend URL or build a
 * page control in this process.
 */
using GameBackend;
using UnityEngine;
using Xunit;

/// <summary>Bubble game parts that talk to the server (login reward, submit and share, nickname, rank list,
/// codes, sign-in, quick game, connection break) in the player against the backend stand-in; the gift shop's list.</summary>
public class BubbleServerTests
{
    /// <summary>
    /// Script prefix that waits for the welcome screen, taps play and waits again so the following
    /// commands start on the main map; the rank list tests skip it and tap rank instead.
    /// </summary>
    const string Map = "wait 5; tap Weicome/main/buttons/play; wait 3; ";

    /// <summary>A returning player; <paramref name="user"/> adds user fields (",\"strength\":100").</summary>
    static string Prefs(string userId, int stage, string items = "{}", string levels = "{}", int diamonds = 0, string user = "")
    {
        // NewPrefs only supplies the path; the file is then overwritten whole, so only the keys
        // written below exist for the run.
        string prefs = PlayerRun.NewPrefs();
        // playerStage and user are JSON text stored as string values, and user is pasted raw
        // before its closing brace, e.g. Prefs("s1", 1) stores user as
        // {"user_id":"s1","diamonds":0}.
        File.WriteAllText(prefs, System.Text.Json.JsonSerializer.Serialize(new Dictionary<string, object>
        {
            ["isNewPlayer"] = 1, ["strength"] = 100, ["playerStage"] = "{\"stage\":" + stage + "}",
            ["user"] = "{\"user_id\":\"" + userId + "\",\"diamonds\":" + diamonds + user + "}", ["userItems"] = items, ["gameLevels"] = levels,
        }));
        return prefs;
    }

    /// <summary>
    /// Two-digit day of the month some days back, which names that day's cell in the sign-in grid;
    /// on the 15th Day(1) is "14", and on the 1st it gives the previous month's last day.
    /// </summary>
    static string Day(int back) => DateTime.Today.AddDays(-back).ToString("dd");

    [Fact]
    public void SignTodayMakeUpTwoDaysAndClaimTheThreeDayReward()
    {
        using var b = Backend.Start();
        // The server record starts at 100 diamonds while the prefs hold 0, so the pearl count on
        // the second run shows which balance the client shows.
        b.Bubble.User("s1").Diamonds = 100;
        string prefs = Prefs("s1", 1);
        // Signs today, makes up yesterday and the day before (each confirmed on OutPanel), then
        // claims the first all-sign reward, which the three signed days unlock.
        string run = PlayerRun.Run("bubble", Map + "tap MainButtons/signIn; wait 2; tap DailySignInPanel/board0/sign; wait 3; "
            + "tap Main Camera/OutPanel/confirm; tap DailySignInPanel/days/grid/" + Day(1) + "; wait 1; tap DailySignInPanel/board1/fill; wait 3; "
            + "tap Main Camera/OutPanel/confirm; tap DailySignInPanel/days/grid/" + Day(2) + "; wait 1; tap DailySignInPanel/board1/fill; wait 3; "
            + "tap DailySignInPanel/allSign/0; wait 1; tap DailySignInPanel/board2/get; wait 2; show DailySignInPanel", prefs, b.Url);
        var p = b.Bubble.Users["s1"];
        // Today plus the two make-up days.
        Assert.Equal(3, p.Signed.Count);
        Assert.Contains(0, p.AllSignTaken);
        // Carriage returns are dropped so the multi-line tree excerpts match whatever line endings
        // the player prints.
        Assert.Contains("0 sprite:u_btnMain_disabled [button disabled]\n      info \"Claimed\"", run.Replace("\r", ""));
        Assert.Contains(Day(1) + " [button disabled]\n        state sprite:u_btnGreen_default", run.Replace("\r", ""));
        // The tickets label must equal the server's count, which the claimed reward lifts to at
        // least 50.
        Assert.Contains("num \"" + p.Tickets + "\"", run);
        Assert.True(p.Tickets >= 50);

        // A second start on the same prefs file must show the server's diamonds and tickets, not
        // the 0 diamonds that Prefs wrote.
        run = PlayerRun.Run("bubble", Map + "show Main Camera/Pearls/num; tap MainButtons/signIn; wait 2; show DailySignInPanel/tickets", prefs, b.Url);
        Assert.Contains("num \"" + p.Diamonds + "\"", run);
        Assert.Contains("num \"" + p.Tickets + "\"", run);
    }

    [Fact]
    public void TodaysFishRewardShowsTheFish_FailedSignFillAndClaimRaiseTheBreakPanelAndKeepTheBalance()
    {
        using var b = Backend.Start();
        // Today's weekday entry is set to 1, and the fish assertion below shows board0's reward
        // grid then holds a fish that opens in GetFishPanel.
        b.Bubble.DayType[(int)DateTime.Today.DayOfWeek] = 1;
        var p = b.Bubble.User("sf");
        p.Diamonds = 100;
        // The three days before today are already signed, leaving Day(4) as the day to make up.
        for (int i = 1; i <= 3; i++) p.Signed.Add(DateTime.Today.AddDays(-i).ToString("yyyyMMdd"));
        // Each of the three reward calls answers "error", so sign, fill and claim each raise one
        // ConnectionBreakPanel, which quit closes before the next step.
        foreach (string path in new[] { "getDailyReward", "fillSign", "getAllSignReward" }) b.Route("userDatas/" + path + ".html", r => "error");
        string run = PlayerRun.Run("bubble", Map + "tap MainButtons/signIn; wait 2; tap DailySignInPanel/board0/info/grid/item(Clone)/fish; wait 1; show GetFishPanel; "
            + "tap DailySignInPanel/board0/sign; wait 3; tap ConnectionBreakPanel/quit; tap DailySignInPanel/days/grid/" + Day(4)
            + "; wait 1; tap DailySignInPanel/board1/fill; wait 3; tap ConnectionBreakPanel/quit; tap DailySignInPanel/allSign/0; wait 1; tap DailySignInPanel/board2/get; wait 2; "
            + "tap ConnectionBreakPanel/quit; show Main Camera/OutPanel; prefs", Prefs("sf", 1, diamonds: 100), b.Url);
        Assert.Contains("fish sprite:f1", run);
        // One break per failed call; the missing OutPanel and the saved 100 diamonds show that
        // none of the failures was credited.
        Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(run, "add name : prefabs/ConnectionBreakPanel").Count);
        Assert.Contains("no object: Main Camera/OutPanel", run);
        Assert.Contains("\"diamonds\":100", run);
    }

    [Fact]
    public void LoginRewardCreditsFiftyDiamondsAndKeepsTheLevelsAndTheStrengthSpentAfter()
    {
        using var b = Backend.Start();
        // These extra user fields must survive the reward: the saved user later still carries
        // current_level 6 right after the new diamond total.
        string prefs = Prefs("l1", 1, user: ",\"strength\":100,\"strength_ceiling\":100,\"strength_time\":\"1/1/2026 10:00:00\",\"current_level\":6");
        // Claims the login reward, then starts level 1, which spends strength from 100 to 90.
        string run = PlayerRun.Run("bubble", Map + "tap MainMap/ship/loginReward; wait 2; show Main Camera/OutPanel; tap Main Camera/OutPanel/confirm; tap Main Camera/MainMap/top; "
            + "wait 2; tap Main Camera/MainMap/levels/view/scroll/level1/btn; wait 2; tap Main Camera/LevelGamePanel/panel/start/btns/start; wait 2; prefs", prefs, b.Url);
        Assert.Contains("info \"You got 50 diamonds\"", run);
        Assert.Contains("\"strength\":90,", run);
        Assert.Contains("\"diamonds\":50,\"current_level\":6,", run);
        // The server record gets the same 50 as the prefs.
        Assert.Equal(50, b.Bubble.Users["l1"].Diamonds);

        // A restart shows both saved values on the map's counters.
        run = PlayerRun.Run("bubble", Map + "show Main Camera/Pearls/num; tap Main Camera/MainMap/top; wait 2; show Main Camera/Strength/point", prefs, b.Url);
        Assert.Contains("num \"50\"", run);
        Assert.Contains("point \"90\"", run);
    }

    [Fact]
    public void BuyACodeSeeItInMyCodesRedeemIt_AWrongCodeIsRefused()
    {
        using var b = Backend.Start();
        // The buy below takes this server balance from 10 to 0.
        b.Bubble.User("c1").Diamonds = 10;
        // The buyer owns f1, the fish whose code is bought and later redeemed.
        string items = "{\"f1\":{\"item_style\":\"f1\",\"item_type\":1,\"num\":2,\"item_level\":1}}";
        // Buys a code from the fish's info panel, reopens the info to see its buttons, then lists
        // the player's codes in FishCodePanel.
        string run = PlayerRun.Run("bubble", Map + "tap MainButtons/tujian; wait 2; tap TujianPanel/fish/grid(Clone)/row(Clone)1/0001; wait 1; "
            + "tap TujianInfo/bookBtns/code; wait 1; tap CreateCodePanel/info/buy; wait 2; tap Main Camera/OutPanel/confirm; tap CreateCodePanel/close; "
            + "tap TujianPanel/fish/grid(Clone)/row(Clone)1/0001; wait 1; show TujianInfo/bookBtns; tap TujianInfo/close; wait 1; tap TujianPanel/close; wait 1; tap MainButtons/fishCode; wait 2; show FishCodePanel", Prefs("c1", 3, items, "{}", 10), b.Url);
        // Exactly one code exists on the server, and its text must appear in the code list.
        string code = Assert.Single(b.Bubble.Codes.Keys);
        Assert.Contains("code \"" + code + "\"", run);
        Assert.Contains("bookBtns\n  code [button]", run.Replace("\r", ""));
        Assert.Equal(0, b.Bubble.Users["c1"].Diamonds);

        // A different player, r1 with 25 diamonds, first types a wrong code and gets the refusal,
        // then redeems the bought code and opens the bottle to see the fish.
        run = PlayerRun.Run("bubble", Map + "tap MainButtons/package; wait 1; tap ChooseProp/code; wait 1; type InputCodePanel/info/input WRONG; "
            + "tap InputCodePanel/info/get; wait 2; show Main Camera/OutPanel; tap Main Camera/OutPanel/confirm; type InputCodePanel/info/input " + code
            + "; tap InputCodePanel/info/get; wait 2; tap InputCodePanel/bottlePanel/bottle; wait 1; show GetFishPanel; show Main Camera/Pearls/num; prefs", Prefs("r1", 3, diamonds: 25), b.Url);
        Assert.Contains("info \"This code is wrong or already used.\"", run);
        Assert.Contains("fish sprite:f1", run);
        // Redeeming costs r1 nothing: the pearl count stays 25, one f1 joins the items in prefs
        // and on the server, and the code is marked used.
        Assert.Contains("num \"25\"", run);
        Assert.Contains("userItems={\"f1\":{\"id\":0,\"user_id\":\"r1\",\"item_style\":\"f1\",\"item_type\":1,\"num\":1,", run);
        Assert.True(b.Bubble.Codes[code].used);
        Assert.Equal(1, b.Bubble.Users["r1"].Items["f1"].num);
    }

    [Fact]
    public void AGiftCodeGivesEachItemInTurnOncePerPlayer()
    {
        using var b = Backend.Start();
        // Reused for a second attempt, which must be refused because this player already took the
        // gift.
        string redeem = "tap MainButtons/package; wait 1; tap ChooseProp/code; wait 1; type InputCodePanel/info/input WELCOME; tap InputCodePanel/info/get; wait 2; ";
        // After the bottle, GetFishPanel is shown and closed four times to step through the gift's
        // items in turn.
        string run = PlayerRun.Run("bubble", Map + redeem + "tap InputCodePanel/bottlePanel/bottle; wait 1; "
            + string.Concat(Enumerable.Repeat("show GetFishPanel; tap GetFishPanel/close; wait 1; ", 4)) + "tap InputCodePanel/close; wait 1; " + redeem + "show Main Camera/OutPanel; prefs", Prefs("g1", 3, diamonds: 5), b.Url);
        // Collects the sprite name of each two-space-indented child line in output order, giving
        // the sequence of items the gift showed.
        string shown = string.Join(" ", System.Text.RegularExpressions.Regex.Matches(run, @"\n  (\w+) sprite:(\w+)").Select(m => m.Groups[2].Value));
        Assert.Equal("diamonds tickets u_tujian_book_photo f4 laji_3", shown);
        Assert.Contains("info \"This code is wrong or already used.\"", run);
        // The prefs balance 5 plus the gift's 100 gives 105, while the server record holds the 100
        // diamonds and 50 tickets it credited.
        Assert.Contains("\"diamonds\":105,", run);
        Assert.Contains("\"tickets\":50}", run);
        Assert.Contains("\"laji_3\":{\"id\":0,\"user_id\":\"g1\",\"item_style\":\"laji_3\",\"item_type\":2,\"num\":2,", run);
        Assert.Equal((100, 50), (b.Bubble.Users["g1"].Diamonds, b.Bubble.Users["g1"].Tickets));
        Assert.Equal(2, b.Bubble.Users["g1"].Items["laji_3"].num);
    }

    [Fact]
    public void QuickGameSpendsStrengthAndOpensTheTreasureBox()
    {
        using var b = Backend.Start();
        string levels = "{\"1\":{\"level_no\":1,\"level_state\":2,\"level_evaluation\":3}}";
        // Quick play spends 10 strength on the server (100 to 90); tapping the first bottle of the
        // sweep result shows the fish, saved as fishs1=1 and committed through comitLevels.
        string run = PlayerRun.Run("bubble", Map + "tap MainMap/levels/view/scroll/level1/btn; wait 2; tap LevelGamePanel/panel/start/btns/quick; wait 2; "
            + "tap SweepOver/bottle1; wait 4; show GetFishPanel; prefs", Prefs("q1", 1, "{}", levels), b.Url);
        Assert.Contains("fish sprite:f1", run);
        Assert.Contains("fishs1=1", run);
        Assert.Equal(90, b.Bubble.Users["q1"].Strength);
        Assert.Contains(b.Log, l => l.StartsWith("GET gameLevels/comitLevels.html"));
    }

    [Fact]
    public void AFailedLevelSubmitHidesTheConnectionPanelAndIsSentAgainWithTheNextFish()
    {
        using var b = Backend.Start();
        int commits = 0;
        // Only the first commit fails; later ones answer a cleared level 1, and commits counts
        // every call.
        b.Route("gameLevels/comitLevels.html", r => commits++ == 0 ? "error" : "{\"levelNo\":1,\"levelState\":2}");
        string prefs = Prefs("q2", 1, "{}", "{\"1\":{\"level_no\":1,\"level_state\":2,\"level_evaluation\":3}}");
        string quick = Map + "tap MainMap/levels/view/scroll/level1/btn; wait 2; tap LevelGamePanel/panel/start/btns/quick; wait 2; "
            + "tap SweepOver/bottle1; wait 4; show GetFishPanel; show Main Camera/ConnectionPanel; prefs";
        // First run: the fish still shows and no ConnectionPanel is left up, but fishs1 is not
        // saved because the commit failed.
        string run = PlayerRun.Run("bubble", quick, prefs, b.Url);
        Assert.Contains("fish sprite:f1", run);
        Assert.Contains("no object: Main Camera/ConnectionPanel", run);
        Assert.DoesNotContain("fishs1=1", run);

        b.Bubble.User("q2").Boxes = 2;
        run = PlayerRun.Run("bubble", quick, prefs, b.Url);
        // Two commits in all: the failed one and the one resent with the next fish, which this
        // time also saves fishs1.
        Assert.Equal(2, commits);
        Assert.Contains("fishs1=1", run);
        Assert.Contains("no object: Main Camera/ConnectionPanel", run);
    }

    [Fact]
    public void ConnectionBreakRetryResendsTheFailedRequest()
    {
        using var b = Backend.Start();
        // Only the next request fails, so opening sign-in raises the break panel and retry
        // succeeds.
        b.Bubble.FailNext = 1;
        string run = PlayerRun.Run("bubble", Map + "tap MainButtons/signIn; wait 2; show ConnectionBreakPanel; "
            + "tap ConnectionBreakPanel/retry; wait 2; show DailySignInPanel/board0", Prefs("e1", 1), b.Url);
        Assert.Contains("retry [button]", run);
        // The failed setDailyReward call and its retried copy both reach the log.
        Assert.Equal(2, b.Log.Count(l => l.StartsWith("GET userDatas/setDailyReward.html")));
        Assert.Contains("sign [button]", run);
    }

    [Fact]
    public void SettlementSubmitsTheScoreAndSharesTheResult()
    {
        using var b = Backend.Start();
        // Plays an endless round from the ship: start from the rank list, launch with go, decline
        // the revive, submit the score, then share.
        string run = PlayerRun.Run("bubble", Map + "tap MainMap/top; wait 1; tap MainMap/ship/endless; wait 3; tap RankList/start; wait 8; tap GamePlay/player/ring/go; "
            + "wait 8; tap Revice/choose/close; wait 3; tap Settlement/info/submit/ok; wait 1; tap Settlement/info/share; wait 4; show Main Camera/OutPanel", Prefs("t1", 1), b.Url);
        int score = b.Bubble.Users["t1"].Scores;
        Assert.True(score > 0);
        // One share is recorded; its URL-escaped status carries the submitted score, and a picture
        // of nonzero size was uploaded.
        var share = Assert.Single(b.Bubble.Shares);
        Assert.Contains(score.ToString(), Uri.UnescapeDataString(share.status));
        Assert.True(share.picBytes > 0);
        // The confirmation text the share puts on OutPanel.
        Assert.Contains("info \"分享成功！\"", run);
    }

    [Fact]
    public void RankListShowsSubmittedScores_OwnRow_PagesAndTabs()
    {
        using var b = Backend.Start();
        using var http = new HttpClient();
        // Thirteen players p1..p13 submit 100*i points straight to the server, so rank r holds
        // 100*(14-r): rank 1 is 1300, rank 4 is 1000, rank 11 is 300 and rank 13 is 100.
        for (int i = 1; i <= 13; i++)
            http.GetStringAsync(b.Url + "userDatas/comitScores.html?userId=p" + i + "&scores=" + 100 * i).Wait();
        b.Bubble.User("p13").Nickname = "Ann";
        // Opens the list from the welcome screen, turns to the next page, switches to the distance
        // tab and closes; each of those three views asks getRank once.
        string run = PlayerRun.Run("bubble", "wait 5; tap Weicome/main/buttons/rank; wait 2; show RankList; tap RankList/pages/right; wait 2; "
            + "show RankList/list; tap RankList/tabs/distance; wait 2; show RankList/tabs; tap RankList/close; wait 1; show Main Camera/Strength", Prefs("p3", 1), b.Url).Replace("\r", "");
        Assert.Contains("000000\n        score \"1300\"\n        name \"Ann\"\n        crown sprite:u_crown_gold", run);
        Assert.Contains("rank \"4\"\n        score \"1000\"", run);
        Assert.Contains("mine\n    rank \"0\"\n    name\n    once", run);
        Assert.Contains("000000\n      rank \"11\"\n      score \"300\"", run);
        Assert.Contains("000002\n      rank \"13\"\n      score \"100\"", run);
        Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(run, "crown sprite").Count);
        Assert.Contains("no object: Main Camera/Strength", run);
        // The tab just picked is the disabled one.
        Assert.Contains("tabs\n  score [button]\n  distance [button disabled]", run);
        Assert.Equal(3, b.Log.Count(l => l.StartsWith("GET userDatas/getRank.html")));
    }

    [Fact]
    public void OwnRowWithoutNicknameGivesTheRankShownAndSavedOnTheFirstLoad()
    {
        using var b = Backend.Start();
        using var http = new HttpClient();
        for (int i = 1; i <= 3; i++)
            http.GetStringAsync(b.Url + "userDatas/comitScores.html?userId=n" + i + "&scores=" + (400 - 100 * i)).Wait();
        // n2 has no nickname; its own row shows rank 2 and the same rank is written to prefs on
        // this first load.
        string run = PlayerRun.Run("bubble", "wait 5; tap Weicome/main/buttons/rank; wait 2; show RankList/mine; prefs", Prefs("n2", 1), b.Url).Replace("\r", "");
        Assert.Contains("mine\n  rank \"2\"", run);
        Assert.Contains("rank=2\n", run);
    }

    [Fact]
    public void ConfirmingAnUnchangedNonAsciiNicknameStartsTheEndlessGame()
    {
        using var b = Backend.Start();
        string run = PlayerRun.Run("bubble", "wait 5; tap Weicome/main/buttons/rank; wait 2; show RankList/mine/name; tap RankList/edit; wait 1; show InputNicknamePanel/input; "
            + "tap InputNicknamePanel/ok; wait 3; prefs", Prefs("k1", 1, user: ",\"nickname\":\"\\\\u5c0f\\\\u9c7c\""), b.Url);
        Assert.Contains("name \"小鱼\"", run);
        Assert.Contains("input input:\"小鱼\"", run);
        Assert.Contains("add name : prefabs/GamePlay", run);
        // The prefs keep the escaped form, and the endless start takes strength from 100 to 80.
        Assert.Contains("\"nickname\":\"\\\\u5c0f\\\\u9c7c\",", run);
        Assert.Contains("\"strength\":80,", run);
    }

    [Fact]
    public void TwoQuickTabClicksInTheGiftShopBuildOneList()
    {
        // No backend URL is passed; switching tags twice without a wait must still build a single
        // list.
        string run = PlayerRun.Run("bubble", Map + "tap MainButtons/gift; wait 1; tap ShopPanel/ticketTag; tap ShopPanel/diamondTag; wait 1; show ShopPanel/list", Prefs("h1", 3));
        // One grid clone means the first tag's list was not left beside the second.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(run, "grid\\(Clone\\)"));
        Assert.Contains("title \"Starter bag\"", run);
    }

    [Fact]
    public void CodePagesHoldThreeRowsEachAndClampAtTheEnds()
    {
        // Seven rows at three per page; currentPage 2 is the third page, which holds 7 - 2*3 = 1
        // row, and getIndex(1) there gives 7.
        var pages = new GameObject("pages").AddComponent<PageCtrlScript>();
        pages.onePageCount = 3;
        pages.getPageCount(7);
        pages.currentPage = 2;
        Assert.Equal(1, pages.getLength(7));
        Assert.Equal(7, pages.getIndex(1));
        // Page 3 is past the end, so checkCurrentPage reports false and pulls currentPage back to
        // 2.
        pages.currentPage = 3;
        Assert.False(pages.checkCurrentPage());
        Assert.Equal(2, pages.currentPage);
    }
}
