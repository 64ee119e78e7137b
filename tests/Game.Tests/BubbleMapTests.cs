/*
 * Runs the bubble game through PlayerRun scripts that tap map, level, strength and notice
 * controls, then checks the printed scene and the prefs dump. Prefs writes a save whose user
 * record is serialized from an anonymous object, so each test sets only the fields it needs. Extra
 * pairs become further top-level string entries. Play is the common prefix that reaches the map;
 * the story test runs without a prefs file instead. The strength tests put strength_time in the
 * past, so the game credits the points regenerated since then.
 */
using System.Text.Json;
using Xunit;

/// <summary>Story, main map and levels, strength, notice board through the player.</summary>
public class BubbleMapTests
{
    const string Play = "wait 5; tap Main Camera/Weicome/main/buttons/play; wait 4; ";
    /// <summary>
    /// Map cells are named level&lt;N&gt; under this path, each with a btn child that opens the
    /// level.
    /// </summary>
    const string Cells = "Main Camera/MainMap/levels/view/scroll/";

    /// <summary>A returning player (the story seen) with these user fields over a new guest's.</summary>
    static string Prefs(object user, params (string, string)[] more)
    {
        // The user object is serialized to JSON text and stored as a string value, the form the
        // game reads back.
        var prefs = new Dictionary<string, object> { ["isNewPlayer"] = 1, ["user"] = JsonSerializer.Serialize(user) };
        // A later pair overwrites an earlier key of the same name, e.g. playerStage or gameLevels
        // given as raw JSON text.
        foreach (var (k, v) in more) prefs[k] = v;
        string path = PlayerRun.NewPrefs();
        File.WriteAllText(path, JsonSerializer.Serialize(prefs));
        return path;
    }

    [Fact]
    public void NewPlayerReadsTheStoryThenStartsLevelOneForTenStrength()
    {
        string next = "tap Main Camera/StorePanel/next; ";
        // No prefs argument, so the run starts as a new guest: the story panel shows, then the
        // three next taps step through it before the map appears.
        string o = PlayerRun.Run("bubble", "wait 5; tap Main Camera/Weicome/main/buttons/play; wait 3; show Main Camera/StorePanel; "
            + next + next + next + "wait 4; show " + Cells + "level1; show " + Cells + "level2; tap " + Cells + "level1/btn; wait 2; "
            + "show Main Camera/LevelGamePanel; tap Main Camera/LevelGamePanel/panel/start/btns/start; wait 2; prefs");
        Assert.Contains("store1 sprite:store1", o);
        Assert.Contains("arrow sprite:current", o);
        Assert.Contains("btn sprite:level_btn [button disabled]", o);
        Assert.Contains("level \"Level 1 \"", o);
        Assert.Contains("cost \"10\"", o);
        Assert.Contains("removePanel start: ChooseLevels", o); // game_start
        Assert.Contains("isNewPlayer=1", o);
        // Level 1 costs 10 strength, and 90 remains after the start.
        Assert.Contains("\"strength\":90", o);
    }

    [Fact]
    public void MapShowsStarsAndFishAndALockedLevelOpensForDiamonds()
    {
        // Six levels are played, with evaluations following i % 3 + 1, so level 2 gets 2 % 3 + 1 =
        // 3 stars.
        var levels = Enumerable.Range(1, 6).ToDictionary(i => i.ToString(), i => new { level_no = i, level_state = 2, level_evaluation = i % 3 + 1 });
        // The player owns f5 and f6, one each; of the three fish level 7 shows, f5 is owned and f7
        // is not.
        var items = new[] { "f5", "f6" }.ToDictionary(s => s, s => new { item_style = s, num = 1 });
        // Shows level 2's cell, opens level 7, which is locked because level_lock is true, pays to
        // unlock it, then dumps prefs.
        string o = PlayerRun.Run("bubble", Play + "show " + Cells + "level2; tap " + Cells + "level7/btn; wait 3; show Main Camera/LevelGamePanel; "
            + "tap Main Camera/LevelGamePanel/panel/unlock/btns/pay; wait 2; show Main Camera/LevelGamePanel; prefs",
            Prefs(new { level_lock = true, diamonds = 150 }, ("playerStage", "{\"stage\":0}"),
                ("gameLevels", JsonSerializer.Serialize(levels)), ("userItems", JsonSerializer.Serialize(items))));
        Assert.Contains("fish sprite:f2", o);
        Assert.Contains("3 sprite:star", o);
        Assert.Contains("fish sprite:f5", o);       // owned fish of the three level 7 needs
        Assert.Contains("f7 sprite:lock", o);        // the missing one
        Assert.Contains("level \"Level 7 \"", o);
        // 150 diamonds minus the unlock price leaves 50.
        Assert.Contains("\"diamonds\":50", o);
        Assert.Contains("\"level_lock\":false", o);

        // Every level played: the map opens on the last one.
        var all = Enumerable.Range(1, 12).ToDictionary(i => i.ToString(), i => new { level_no = i, level_state = 2, level_evaluation = 3 });
        // An empty user object keeps the new guest's defaults; only the stage and the twelve
        // played levels are set.
        o = PlayerRun.Run("bubble", Play + "show " + Cells + "level12", Prefs(new { }, ("playerStage", "{\"stage\":0}"), ("gameLevels", JsonSerializer.Serialize(all))));
        Assert.Contains("fish sprite:f13", o);
        Assert.DoesNotContain("Exception", o);
    }

    [Fact]
    public void StrengthCountsUpSpendsAndRefills()
    {
        // Strength is 50, last stamped 400 s ago; the focus off and on pair restarts the clock,
        // and the 180 s wait adds one more point.
        string o = PlayerRun.Run("bubble", Play + "show Main Camera/Strength; focus off; focus on; show Main Camera/Strength; wait 180; show Main Camera/Strength",
            Prefs(new { strength = 50, strength_time = DateTime.Now.AddSeconds(-400).ToString() }));
        Assert.Contains("point \"52\"", o);
        Assert.Contains("min \"2\"", o);             // 400 s: two points, the next in 140 s
        // Reads the seconds field printed after focus on: the text after sec " up to the next
        // quote.
        Assert.InRange(int.Parse(o.Split("> focus on")[1].Split("sec \"")[1].Split('"')[0]), 0, 39); // still, after a restart of the clock
        Assert.Contains("point \"53\"", o);

        // 99 strength plus 400 s elapsed would reach 101, but the ceiling holds it at 100.
        o = PlayerRun.Run("bubble", Play + "wait 150; show Main Camera/Strength", Prefs(new { strength = 99, strength_time = DateTime.Now.AddSeconds(-400).ToString() }));
        Assert.Contains("point \"100\"", o);       // caught up to the ceiling, and no further
        Assert.DoesNotContain("point \"101\"", o);

        // With 5 strength the level start fails for want of strength; the refill panel then
        // restores it for diamonds, and the pearls buy opens the strength shop, whose first ware
        // ends in a purchases-unavailable message.
        o = PlayerRun.Run("bubble", Play + "tap " + Cells + "level1/btn; wait 2; tap Main Camera/LevelGamePanel/panel/start/btns/start; wait 1; "
            + "show Main Camera/OutPanel; tap Main Camera/OutPanel/confirm; wait 1; tap Main Camera/GetStrengthPanel/refill; wait 1; tap Main Camera/OutPanel/confirm; "
            + "show Main Camera/Strength; show Main Camera/Pearls; tap Main Camera/Pearls/buy; wait 1; show Main Camera/BuyStrengthPanel; "
            + "tap Main Camera/BuyStrengthPanel/grid/ware(Clone); wait 1; show Main Camera/OutPanel",
            Prefs(new { strength = 5, diamonds = 150 }));
        Assert.Contains("Not enough strength", o);
        Assert.Contains("point \"100\"", o);
        Assert.Contains("num \"50\"", o);
        Assert.Contains("box sprite:u_chongzhi_box5", o);
        Assert.Contains("Purchases are not available", o);
    }

    [Fact]
    public void NoticeBoardAndCommunityLink()
    {
        // Taps the map's top first, then opens and closes the notice board; the community button
        // then opens the link and a connecting panel that closes when focus is lost.
        string o = PlayerRun.Run("bubble", Play + "tap Main Camera/MainMap/top; wait 1; tap Main Camera/MainButtons/notice; wait 1; show Main Camera/NoticePanel; "
            + "tap Main Camera/NoticePanel/close; wait 1; show Main Camera/NoticePanel; tap Main Camera/MainButtons/community; wait 1; "
            + "show Main Camera/ConnectionPanel; focus off; show Main Camera/ConnectionPanel", Prefs(new { }));
        Assert.Contains("NoticePanel\n  img_en\n", o);  // the picture of the language
        Assert.Contains("no object: Main Camera/NoticePanel", o);
        Assert.Contains("Application.OpenURL", o);
        Assert.Contains("info \"Connecting...\"", o);
        Assert.Contains("no object: Main Camera/ConnectionPanel", o);
    }
}
