/*
 * Checks the car game's rule code directly in this process: week bounds and Unix time helpers, how
 * a knocked-out car credits its killer or, in a season, the other team, the result order by kills,
 * the rank-up after a won round, the alert over the waiting overlay and a shader component's
 * start. Game objects are built by hand, and private members are reached through reflection with
 * Hidden. The class shares its collection with the bubble start tests so their in-process frames
 * never overlap.
 */
using System.Collections;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules rounds and seasons rest on: season weeks, knock-outs and growth, the kill
/// tie-break, season points and rank up (the round's objects built in this process, no scene).</summary>
[Collection("frames in this process")]
public class CarRuleTests
{
    /// <summary>
    /// Non-public instance members, for calling private methods and setting private fields.
    /// </summary>
    const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

    [Fact]
    public void SeasonWeekRunsFromMondayToSunday()
    {
        // 9 June 2024 is a Sunday, so its week starts Monday 3 June; one second into that Monday
        // the week ends on the 9th.
        Assert.Equal(new DateTime(2024, 6, 3), TimeUtil.GetCurrentMonday(new DateTime(2024, 6, 9, 23, 0, 0)));
        Assert.Equal(new DateTime(2024, 6, 9), TimeUtil.GetCurrentSunday(new DateTime(2024, 6, 3, 0, 0, 1)));
        // From the 3rd at midnight to the 5th at 13:00 counts as 2 days.
        Assert.Equal(2, (int)TimeUtil.GetDateDiff("day", new DateTime(2024, 6, 3), new DateTime(2024, 6, 5, 13, 0, 0)));
        var noon = new DateTime(2024, 6, 3, 12, 0, 0);
        // Unix conversion round-trips a local noon exactly.
        Assert.Equal(noon, TimeUtil.Unix2DateTime(TimeUtil.DateTime2Unix(noon)));
        int now = TimeUtil.GetNowUnixTime();
        Assert.True(TimeUtil.isToday(now.ToString()));
        Assert.False(TimeUtil.isToday((now - 2 * 86400).ToString()));
        // isToday takes text: the current Unix time is today, two days earlier is not, and
        // non-numeric text gives false rather than throwing.
        Assert.False(TimeUtil.isToday("never"));
    }

    [Fact]
    public void AKnockOutScoresTheLastCarThatHitOnce_WithTheVictimsScorePlusOne_AndGrowsIt()
    {
        NewGame();
        Car killer = NewCar(), victim = NewCar();
        // One frame lets the new cars wake before the knock-out.
        Player.Frame();
        victim.scoreNumber = 2;
        victim.lastCollisionCar = killer.gameObject;
        // Called twice on purpose: the killer is scored once, 2 + 1 = 3, with one kill and a fresh
        // kill time.
        victim.CarWillExit();
        victim.CarWillExit();
        Assert.Equal(3, killer.scoreNumber);
        Assert.Equal(1, killer.carInfoItem.killed);
        Assert.True(killer.carInfoItem.lastUpdateKillTime > DateTime.Now.AddMinutes(-1));
        // Growth sets the mass to 1.15 at once, while the scale reaches 0.8 only after a second of
        // frames.
        Assert.Equal(1.15f, killer.GetComponent<Rigidbody>().mass, 3);
        Player.Wait(1);
        Assert.Equal(0.8f, killer.transform.localScale.x, 2);
    }

    [Fact]
    public void InSeasonAKnockedOutCarScoresForTheOtherTeam()
    {
        // Season mode with a SeasonUI whose cop score text the knock-outs update.
        NewGame().gameMode = GameMode.GameModeSeason;
        SeasonUI ui = new GameObject("SeasonScore").AddComponent<SeasonUI>();
        ui.gameObject.SetActive(false);
        ui.playingCopScore = new GameObject("Cop").AddComponent<Text>();
        Car cop = NewCar(GameSeasonRole.Cop), mobster = NewCar(GameSeasonRole.Mobster), mobster2 = NewCar(GameSeasonRole.Mobster);
        Player.Frame();
        // Each exit scores for the opposing team: the cop gives the mobsters 1, the two mobsters
        // give the cops 2.
        cop.CarWillExit();
        mobster.CarWillExit();
        mobster2.CarWillExit();
        Assert.Equal(1, GameManager.Instance.GetSeasonMobsterScore());
        Assert.Equal("2", ui.playingCopScore.text);
    }

    [Fact]
    public void TheResultRanksByKillsThenByWhoReachedThemFirst()
    {
        var later = new CarInfoItem { Name = "later", killed = 2, lastUpdateKillTime = new DateTime(2024, 6, 3, 12, 0, 5) };
        var first = new CarInfoItem { Name = "first", killed = 2, lastUpdateKillTime = new DateTime(2024, 6, 3, 12, 0, 1) };
        var top = new CarInfoItem { Name = "top", killed = 3, lastUpdateKillTime = new DateTime(2024, 6, 3, 12, 0, 9) };
        var list = new List<CarInfoItem> { later, first, top };
        ArenaResult result = new GameObject("Result").AddComponent<ArenaResult>();
        result.gameObject.SetActive(false);
        // The private comparer sorts by more kills first, and equal kills go to whoever reached
        // the count earlier, so first (12:00:01) beats later (12:00:05).
        MethodInfo compare = typeof(ArenaResult).GetMethod("CompareByKilled", Hidden);
        list.Sort((a, b) => (int)compare.Invoke(result, new object[] { a, b }));
        Assert.Equal(new[] { "top", "first", "later" }, list.Select(i => i.Name));
    }

    [Fact]
    public void WinningARoundRanksThePlayerUp()
    {
        // A private prefs file so the saved level does not mix with other runs.
        PlayerPrefs.FilePath = PlayerRun.NewPrefs();
        CarLevelItem.LoadJson();
        // Provides SaveManager.Instance, read below.
        new GameObject("SaveManager", typeof(SaveManager));
        GameManager game = NewGame();
        game.levelScenes = new GameObject[1];
        game.victoryCm = new GameObject("VictoryCamera");
        UIManager ui = new GameObject("UIManager").AddComponent<UIManager>();
        ui.victoryPrefab = new GameObject("Victory");
        ui.scorePrefab = new GameObject("Score");
        CarsController cars = new GameObject("Level").AddComponent<CarsController>();
        cars.gameObject.SetActive(false);
        cars.playerCar = NewCar().gameObject;
        cars.cars.Add(cars.playerCar);
        // The hand-built CarsController goes into the private field RoundEnding reads.
        typeof(GameManager).GetField("carsController", Hidden).SetValue(game, cars);
        ((IEnumerator)typeof(GameManager).GetMethod("RoundEnding", Hidden).Invoke(game, null)).MoveNext();
        Assert.Equal(GameState.GameStateVictory, game.gameState);
        Assert.Equal(2, SaveManager.Instance.playerLevel);
        Assert.Equal(2, PlayerPrefs.GetInt("playerCarLevel"));
    }

    [Fact]
    public void AnAlertOverTheWaitingOverlayKeepsInputForItsOKButton()
    {
        GameObject canvas = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefab/UI/Canvas"));
        HUDUI hud = canvas.transform.Find("HUD").GetComponent<HUDUI>();
        hud.eventsystem = new GameObject("EventSystem");
        // The waiting overlay turns the event system off, and an alert shown over it turns it back
        // on so the alert's OK button can be pressed.
        hud.ToggleVisible(true, HUDCategory.HUDCategoryWaiting);
        Assert.False(hud.eventsystem.activeSelf);
        hud.ToggleVisible(true, HUDCategory.HUDCategoryAlert, "You Reached New Ranking Level!");
        Assert.True(hud.eventsystem.activeSelf);
        canvas.SetActive(false);
    }

    [Fact]
    public void TheShaderTestStartsOnItsRenderersMaterial()
    {
        TestShader shader = new GameObject("Shaded", typeof(Renderer)).AddComponent<TestShader>();
        shader.gameObject.SetActive(false);
        // Start runs through reflection on an object with a Renderer and must throw nothing.
        Assert.Null(Record.Exception(() => typeof(TestShader).GetMethod("Start", Hidden).Invoke(shader, null)));
    }

    /// <summary>A GameManager that has only woken (no Start: no servers, no scene).</summary>
    static GameManager NewGame()
    {
        GameManager game = new GameObject("GameManager").AddComponent<GameManager>();
        game.gameObject.SetActive(false);
        return game;
    }

    /// <summary>
    /// A bare car with a Rigidbody, the CarBody prefab and an empty info item in the given season
    /// role; the knock-out test reads the Rigidbody's mass.
    /// </summary>
    static Car NewCar(GameSeasonRole role = GameSeasonRole.Unknow)
    {
        Car car = new GameObject("Car", typeof(Rigidbody)).AddComponent<Car>();
        car.carPrefab = Resources.Load<GameObject>("Prefab/Game/CarBody");
        car.carInfoItem = new CarInfoItem();
        car.gameSeasonRole = role;
        return car;
    }
}
