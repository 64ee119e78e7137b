/*
 * Plays the car game in the player against a local backend: a full round from Play through the
 * result screen into a second round, and a season round from team choice to its result when the
 * saved season play is two weeks old. Assertions read printed panels, prefs and log lines such as
 * CreateAiCars and vibrate.
 */
using System.Text.RegularExpressions;
using GameBackend;
using Xunit;

/// <summary>A round and a season round run in the player against the backend stand-in.</summary>
public class CarRoundTests
{
    [Fact]
    public void RoundFromPlayToResult_ThenTheNextRoundOnTheNextScene()
    {
        using var b = Backend.Start();
        // After one drag on PlayerEvent the round ends with rank 8 and no kills; Continue and Play
        // start a second round, so CreateAiCars appears twice.
        string run = PlayerRun.Run("car", "wait 1; tap Waiting/Bottom/Play; show Readying; wait 3; drag Canvas/PlayerEvent 0 -100; wait 8; show Result; prefs; "
            + "tap Result/Panel/Continue; wait 1; tap Waiting/Bottom/Play; wait 4; show Score", null, b.Url);
        Assert.Contains("Text \"Ready\"", run);
        Assert.Contains("vibrate 250 ms", run);
        Assert.Contains("GameFinish {duration=", run);
        Assert.Contains("player_win=no", run);
        Assert.Contains("Rank \"8\"", run);
        Assert.Contains("killCount=0", run);
        // The saved scene index lies between 1 and 14.
        Assert.Matches("scenesIndex=([1-9]|1[0-4])\n", run);
        Assert.Equal(2, Regex.Matches(run, "CreateAiCars").Count);
        Assert.Contains("> show Score\nScore\n", run.Replace("\r", ""));
    }

    [Fact]
    public void SeasonFromTeamSelectToItsResult_AfterTheWeeklyReset()
    {
        using var b = Backend.Start();
        string prefs = PlayerRun.NewPrefs();
        // Two weeks back puts the last season play in an earlier week, so the saved 25 games move
        // to seasonLastPlayerGames and TotalGames shows 1 after this game.
        long lastWeek = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 14 * 86400;
        File.WriteAllText(prefs, "{\"playerCarLevel\": 6, \"seasonPlayerTeam\": 2, \"seasonLastPlayTime\": " + lastWeek + ", \"seasonPlayerTotalGames\": 25, \"seasonPlayerScore\": 500}");
        string run = PlayerRun.Run("car", "wait 1; tap Waiting/Bottom/Season; show Season2Select(Clone); tap Season2Select(Clone)/Cop; tap Season2Select(Clone)/SelectCop/Join; "
            + "show Season2Ready(Clone); tap Season2Ready(Clone)/Beetle; wait 5; show SeasonScore; wait 9; show SeasonResult; tap SeasonResult/Victory/VideoScore; "
            + "tap SeasonResult/Defeate/VideoMoney; wait 2; tap SeasonResult/Victory/NoThanks; tap SeasonResult/Defeate/NoThanks; wait 1; show Season2Ready(Clone); prefs", prefs, b.Url);
        Assert.Contains("WinTeam \"Team red Won\"", run);
        Assert.Contains("Games \"25\"", run);
        Assert.Contains("Team \"Blue\"", run);
        Assert.Contains("Time \"8\"", run);
        Assert.Contains("Team \"Cop\"", run);
        Assert.Matches("Score \"(100|30)\"", run);
        Assert.Contains("no reward video loaded", run);
        Assert.Contains("TotalGames \"1\"", run);
        Assert.Contains("RemainGames \"2\"", run);
        Assert.Contains("seasonLastPlayerGames=25", run);
        Assert.Contains("seasonPlayerTeam=1", run);
    }
}
