/*
 * Starts the car game in the player against a local backend and checks what reaches the server and
 * the prefs: the first start's config request, registration and lobby, a logged-in second start,
 * the saved name, skin and settings, and upgrades paid from saved money. b.Car keeps the config
 * versions asked for, the registered users and the stat lines the assertions search.
 */
using GameBackend;
using Xunit;

/// <summary>The car game run in the player against the backend stand-in.</summary>
public class CarStartTests
{
    [Fact]
    public void StartUpAsksConfigRegistersAndShowsTheLobby_ASecondStartLogsIn()
    {
        using var b = Backend.Start();
        string prefs = PlayerRun.NewPrefs();
        // A fresh prefs file makes this a first start: one config request for version 1.0, one
        // registered user whose uid is saved, and Reg and Sync stats.
        string run = PlayerRun.Run("car", "wait 3; show Waiting; show Level(Clone)/PlayerCar(Clone)/CarBody(Clone); prefs", prefs, b.Url);
        Assert.Contains("Grade \"Copper 5\"", run);
        Assert.Contains("Play [button]", run);
        Assert.Contains("GTACar_1(Clone)", run);
        Assert.Contains("notification at", run);
        Assert.Equal(new[] { "1.0" }, b.Car.ConfigVersions);
        string uid = Assert.Single(b.Car.Users.Keys);
        Assert.Contains("uid=" + uid, run);
        Assert.Contains(b.Car.Stats, l => l.StartsWith("Reg,") && l.Contains("," + uid + ","));
        Assert.Contains(b.Car.Stats, l => l.StartsWith("Sync,"));

        // The same prefs file on a second start sends a Login stat.
        PlayerRun.Run("car", "wait 1", prefs, b.Url);
        Assert.Equal(1, b.Car.Users[uid]);
        Assert.Contains(b.Car.Stats, l => l.StartsWith("Login,"));
    }

    [Fact]
    public void LobbyNameSkinAndSettingsAreSaved_RemoveAdsAnswersUnpaid()
    {
        using var b = Backend.Start();
        string prefs = PlayerRun.NewPrefs();
        // SkinLeft moves to car 12 and Shake turns shaking off; Restore prints both success and
        // fail texts, and after a 60-second round RemoveAds leaves no noads entry since nothing is
        // paid.
        string run = PlayerRun.Run("car", "wait 1; type Waiting/Name Speedy; tap Waiting/SkinLeft; tap Waiting/Setting; tap Setting(Clone)/Shake; "
            + "tap Setting(Clone)/Restore; show Canvas; tap Setting(Clone); tap Waiting/Bottom/Play; wait 60; tap Result/Panel/RemoveAds; show Canvas; prefs", prefs, b.Url);
        Assert.Contains("Success \"Success\"", run);
        Assert.Contains("Fail \"Failed\"", run);
        Assert.Contains("playerCarID=12", run);
        Assert.Contains("disableShake=1", run);
        Assert.DoesNotContain("noads", run);
        Assert.Contains(b.Car.Stats, l => l.StartsWith("NickName,") && l.Contains("U3BlZWR5"));

        // Later starts show the saved name, the shake_off image and car 12's body.
        string again = PlayerRun.Run("car", "wait 1; show Waiting/Name; tap Waiting/Setting; show Setting(Clone)", prefs, b.Url);
        Assert.Contains("Name input:\"Speedy\"", again);
        Assert.Contains("GTACar_12(Clone)", PlayerRun.Run("car", "wait 1; show Level(Clone)/PlayerCar(Clone)/CarBody(Clone)", prefs, b.Url));
        Assert.Contains("Shake image:shake_off", again);
    }

    [Fact]
    public void UpgradesSpendMoneyOnlyWhenEnoughAndAreSaved()
    {
        using var b = Backend.Start();
        string prefs = PlayerRun.NewPrefs();
        File.WriteAllText(prefs, "{\"moneyCount\": 300}");
        // 300 money buys one level each of armor, engine and tire at 100, reaching 0, so the
        // fourth tap, armor again, is short; the engine at level 2 then shows cost 200.
        string run = PlayerRun.Run("car", "wait 1; tap Waiting/Develop/Armor; tap Waiting/Develop/Engine; tap Waiting/Develop/Tire; tap Waiting/Develop/Armor; wait 1; show Waiting/Develop/Engine; prefs", prefs, b.Url);
        Assert.Contains("LevelUpArmor money short", run);
        Assert.Contains("Level \"2\"", run);
        Assert.Contains("Cost \"200\"", run);
        Assert.Contains("moneyCount=0", run);
        Assert.Contains("devEngineLevel=2", run);
        Assert.Contains("devArmorLevel=2", run);
        Assert.Contains("devTireLevel=2", run);
        Assert.Contains(b.Car.Stats, l => l.StartsWith("GoldCost,") && l.EndsWith(",3,100,,,,,,,"));
    }
}
