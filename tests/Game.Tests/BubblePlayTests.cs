using System.IO;
using Xunit;

/// <summary>Jobs B8–B11 through the example: menu → map → level 1 → start → GO.</summary>
public class BubblePlayTests
{
    const string Start = "wait 5; tap Main Camera/Weicome/main/buttons/play; wait 4; tap Main Camera/MainMap/levels/view/scroll/level1/btn; wait 2; "
        + "tap Main Camera/LevelGamePanel/panel/start/btns/start; wait 6; tap Main Camera/GamePlay/player/ring/go; wait 3; ";
    const string Bubble = "Main Camera/GamePlay/player";

    static string Prefs()
    {
        string p = PlayerRun.NewPrefs();
        File.WriteAllText(p, "{\"isNewPlayer\":1,\"user\":\"{\\\"user_id\\\":\\\"default\\\",\\\"nickname\\\":\\\"\\\",\\\"strength\\\":100,\\\"strength_ceiling\\\":100,"
            + "\\\"strength_time\\\":\\\"12/14/2026 10:00:00\\\",\\\"diamonds\\\":100,\\\"current_level\\\":1,\\\"bubbles\\\":\\\"0,1,2,3,4,5,6,7\\\"}\"}");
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
}
