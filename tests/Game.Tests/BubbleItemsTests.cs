/*
 * Drives the bubble game through PlayerRun scripts of waits, taps and shows against a prepared
 * prefs file, then checks the printed scene output and the JSON written back. Save builds that
 * file with the user, stage, level and item records stored as JSON text inside an outer JSON
 * object. Saved parses both layers to read a record back, and Num reads one item's count from it.
 * Each UI test begins with the Map prefix so the main buttons exist before they are tapped. The
 * rank test reads the level tables directly instead of playing.
 */
using System.Text.Json;
using Xunit;

/// <summary>Fish book, inventory, received items, breeding and gift shop, from a save
/// that owns two fish, a rubbish, a prop and two reward boxes, through the map's buttons.</summary>
public class BubbleItemsTests
{
    /// <summary>
    /// Waits out the welcome screen, presses play and waits for the map; every scripted run below
    /// begins with this.
    /// </summary>
    const string Map = "wait 5; tap Main Camera/Weicome/main/buttons/play; wait 3; ";

    static string Save()
    {
        // A fresh prefs path per call, so no test sees another's saved state.
        string f = PlayerRun.NewPrefs();
        // Each space-separated entry is style:type:num, e.g. f1:1:2 becomes
        // "f1":{…"item_type":1,"num":2}; the entries joined by commas form the body of the
        // userItems object.
        string items = string.Join(",", "f1:1:2 f2:1:1 laji_1:2:3 prop_1:100:1 i_i50_c1:50:2".Split(' ').Select(i => i.Split(':'))
            .Select(p => $"\"{p[0]}\":{{\"user_id\":\"g1\",\"item_style\":\"{p[0]}\",\"item_type\":{p[1]},\"num\":{p[2]}}}"));
        // The user, playerStage, gameLevels and userItems records are JSON text stored as string
        // values, which is the shape Saved unwraps; fishtujianf1 starts at 1 so fish f1 carries
        // its new mark.
        File.WriteAllText(f, JsonSerializer.Serialize(new Dictionary<string, object>
        {
            ["user"] = "{\"user_id\":\"g1\",\"strength\":30,\"strength_ceiling\":30,\"strength_time\":\"1/1/2026 12:00:00 AM\",\"diamonds\":500,\"tickets\":40,\"current_level\":3}",
            ["playerStage"] = "{\"stage\":3}", ["gameLevels"] = "{}", ["isNewPlayer"] = 1, ["fishtujianf1"] = 1, ["userItems"] = "{" + items + "}",
        }));
        return f;
    }

    /// <summary>
    /// Two parses: the outer file maps keys to strings, and the string under key is itself JSON, so
    /// it is parsed again and its root returned.
    /// </summary>
    static JsonElement Saved(string prefs, string key) =>
        JsonDocument.Parse(JsonDocument.Parse(File.ReadAllText(prefs)).RootElement.GetProperty(key).GetString()).RootElement;

    static int Num(string prefs, string style) => Saved(prefs, "userItems").GetProperty(style).GetProperty("num").GetInt32();

    [Fact]
    public void FishBookPagesOwnedCountDetailsRubbishAndNewMarks()
    {
        string prefs = Save(), book = "Main Camera/TujianPanel/", row = book + "fish/grid(Clone)/row(Clone)1/";
        // Opens the book, shows the first cell and the owned count, opens f1's details and then
        // f3's not-owned view, pages forward, then switches to rubbish and opens its first cell.
        string o = PlayerRun.Run("bubble", Map + "tap Main Camera/MainButtons/tujian; wait 1; show " + row + "0001; show " + book + "owned; "
            + "tap " + row + "0001; wait 1; show Main Camera/TujianInfo/info/name; tap Main Camera/TujianInfo/close; wait 1; "
            + "tap " + row + "0003; wait 1; show Main Camera/TujianInfo/unget; tap Main Camera/TujianInfo/close; wait 1; "
            + "tap " + book + "next; wait 1; show " + book + "page; tap " + book + "rubbishBtn; wait 1; "
            + "tap " + book + "rubbish/grid(Clone)/0001; wait 1; show Main Camera/RubbishInfo/rubbish", prefs);
        Assert.Contains("new sprite:new", o);
        Assert.Contains("owned \"2\"", o);
        Assert.Contains("name \"Clownfish\"", o);
        Assert.Contains("byBreed sprite:u_tujian_breed", o);
        Assert.Contains("page \"2\"", o);
        Assert.Contains("rubbish sprite:laji_1", o);
        // Viewing f1 clears its new flag, and the cleared flag is written to the prefs file by the
        // end of the run.
        Assert.Contains("\"fishtujianf1\": 0", File.ReadAllText(prefs));
    }

    [Fact]
    public void InventoryTabsAndAPropUsedForBreeding()
    {
        string inv = "Main Camera/ChooseProp/";
        // Cell 01 of the first tab is the second fish, f2; the rubbish and prop tabs then list
        // laji_1 and prop_1 first, and using the prop carries it into the breeding panel's prop
        // slot.
        string o = PlayerRun.Run("bubble", Map + "tap Main Camera/MainButtons/package; wait 1; show " + inv + "grid(Clone)/cell(Clone)01; "
            + "tap " + inv + "rubbishTag; wait 1; show " + inv + "grid(Clone)/cell(Clone)00; tap " + inv + "propTag; wait 1; "
            + "tap " + inv + "grid(Clone)/cell(Clone)00; wait 1; show Main Camera/PropInfo/name; tap Main Camera/PropInfo/use; wait 2; "
            + "show Main Camera/BreedingPanel/main/choose/prop", Save());
        Assert.Contains("fish sprite:f2", o);
        Assert.Contains("rubbish sprite:laji_1", o);
        Assert.Contains("name \"Bubble lamp\"", o);
        Assert.Contains("icon sprite:prop_1", o);
    }

    [Fact]
    public void ARewardBoxGivesTicketsThatAreCreditedAndSaved()
    {
        string prefs = Save(), inv = "Main Camera/ChooseProp/";
        // On the prop tab, cell 01 is the reward box i_i50_c1, which follows prop_1; opening it
        // shows the reward on GetFishPanel.
        string o = PlayerRun.Run("bubble", Map + "tap Main Camera/MainButtons/package; wait 1; tap " + inv + "propTag; wait 1; "
            + "tap " + inv + "grid(Clone)/cell(Clone)01; wait 1; tap Main Camera/OpenRewardBox/box; wait 2; show Main Camera/GetFishPanel; "
            + "tap Main Camera/GetFishPanel/close; wait 1", prefs);
        // Takes the text between the first pair of quotes after the ticket sprite in the panel
        // output and parses it as the rolled ticket count.
        int got = int.Parse(o.Split("ticket sprite:tickets")[1].Split('"')[1]);
        Assert.InRange(got, 1, 10);
        // Tickets started at 40, so the saved total must be 40 plus the roll, and one of the two
        // boxes is spent.
        Assert.Equal(40 + got, Saved(prefs, "user").GetProperty("tickets").GetInt32());
        Assert.Equal(1, Num(prefs, "i_i50_c1"));
        // A second run that only waits and dumps prefs checks that the credited tickets survive a
        // restart; the Replace lets the match ignore the JSON key quoting.
        Assert.Contains("tickets=" + (40 + got), PlayerRun.Run("bubble", "wait 5; prefs", prefs).Replace("\"tickets\":", "tickets="));
    }

    [Fact]
    public void BreedingSpendsTwoFishAndARubbishAndStoresTheNewFish()
    {
        // Each pick opens the chooser, takes its first cell and confirms; the same step fills the
        // left fish, right fish and rubbish slots in turn.
        string prefs = Save(), b = "Main Camera/BreedingPanel/main/choose/", pick = "wait 1; tap Main Camera/ChooseTujian/grid(Clone)/cell(Clone)00; tap Main Camera/ChooseTujian/btns/choose; wait 1; ";
        string o = PlayerRun.Run("bubble", Map + "tap Main Camera/MainButtons/breed; wait 1; tap " + b + "left/btn; " + pick + "tap " + b + "right/btn; " + pick
            + "tap " + b + "rubbish/btn; " + pick + "tap " + b + "start; wait 1; tap Main Camera/BreedingPanel/result/get; wait 2; show Main Camera/GetFishPanel; "
            + "tap Main Camera/GetFishPanel/fish; wait 5; show Main Camera/GetFishPanel", prefs);
        // The bred style is the token after the first fish sprite in the output, up to the next
        // space or newline.
        string bred = o.Split("fish sprite:")[1].Split(' ', '\n')[0];
        // Tapping the fish closes the panel, so the last show reports no object.
        Assert.Contains("no object: Main Camera/GetFishPanel", o);
        // One of the three laji_1 is spent.
        Assert.Equal(2, Num(prefs, "laji_1"));
        // The parents spend f1 (2 → 1) and f2 (1 → 0), and the child is added back: a bred f1
        // keeps f1 at 2, a bred f2 keeps f2 at 1, and any other style now counts 1.
        Assert.Equal((bred == "f1" ? 2 : 1, bred == "f2" ? 1 : 0, bred == "f1" ? 2 : 1), (Num(prefs, "f1"), Num(prefs, "f2"), Num(prefs, bred)));
    }

    [Fact]
    public void EveryRankTheBreedingRollGivesHasFishOfThatRank()
    {
        // Loads the level tables that fill the star-indexed fish lists and the book lookups used
        // below.
        LevelArrayJson.init();
        // For each rank the roll can give, 1 to 5, every fish listed under that rank maps through
        // its style's book id to a book entry whose getDiff is the same rank.
        for (int rank = 1; rank <= 5; rank++)
            Assert.All(LevelArrayJson.fishManageByStarDic[rank], m => Assert.Equal(rank, LevelArrayJson.allTujian[LevelArrayJson.tujianFishId[m.style]].getDiff));
    }

    [Fact]
    public void GiftShopTabsPagesAndPurchaseRules()
    {
        // Buys the selected bag, confirms the result dialog, then cancels the buy panel so the
        // next tap reaches the list.
        string prefs = Save(), s = "Main Camera/ShopPanel/", bag = s + "list/grid(Clone)/bag(Clone)", buy = "; wait 1; tap " + s + "buyPanel/buy; wait 1; tap Main Camera/OutPanel/confirm; tap " + s + "buyPanel/cancel; ";
        // Buys a bag from the diamond list after scrolling down, then on the ticket tab buys one
        // bag and tries another that the remaining tickets cannot pay for.
        string o = PlayerRun.Run("bubble", Map + "tap Main Camera/MainButtons/gift; wait 1; tap " + s + "down; wait 1; tap " + bag + buy
            + "tap " + s + "ticketTag; wait 1; show " + s + "list; tap " + bag + buy + "tap " + bag + "; wait 1; tap " + s + "buyPanel/buy; wait 1; show Main Camera/OutPanel/info", prefs);
        Assert.Contains("title \"Ticket box bag\"", o);
        Assert.Contains("info \"Not enough tickets.\"", o);
        JsonElement user = Saved(prefs, "user");
        // The start was 500 diamonds and 40 tickets, so together the purchases cost 200 diamonds
        // and 25 tickets.
        Assert.Equal((300, 15), (user.GetProperty("diamonds").GetInt32(), user.GetProperty("tickets").GetInt32()));
        // The bags added one f114, three reward boxes on top of the two saved, and one laji_4.
        Assert.Equal((1, 2 + 3, 1), (Num(prefs, "f114"), Num(prefs, "i_i50_c1"), Num(prefs, "laji_4")));
    }
}
