/*
 * Runs the bubble game in the player without a backend to check a guest start, restoring a saved
 * user, saved sound and music levels, the chosen language, the loading overlay and the back key.
 * Two tests instead drive the game's message facade and its texts inside this process. The
 * collection attribute groups this class with the other class of that collection name, so xUnit
 * never runs them at the same time while they share in-process frames.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

/// <summary>Bubble game start-up and guest play, settings, language, messages.</summary>
[Collection("frames in this process")]
public class BubbleStartTests
{
    [Fact]
    public void GuestReachesMenuAndSecondStartRestoresSavedUser()
    {
        // A run with no prefs file starts as a guest and prints strength=100.
        string output = PlayerRun.Run("bubble", "wait 5; show Weicome/main/buttons");
        Assert.Contains("play [button]", output);
        Assert.Contains("set [button]", output);
        Assert.Contains("strength=100", output);

        string prefs = PlayerRun.NewPrefs();
        // user is JSON text inside a string, so its quotes are escaped twice; the second start
        // must show the saved id and strength 37.
        File.WriteAllText(prefs, "{\"user\": \"{\\\"user_id\\\":\\\"guest42\\\",\\\"strength\\\":37}\", \"playerStage\": \"{\\\"stage\\\":1}\"}");
        output = PlayerRun.Run("bubble", "wait 5; tap Weicome/main/buttons/set; wait 1; show SetPanel/id", prefs);
        Assert.Contains("strength=37", output);
        Assert.Contains("id \"guest42\"", output);
    }

    [Fact]
    public void SettingsAreSavedOnCloseAndReadBackByTheNextStart()
    {
        string prefs = PlayerRun.NewPrefs();
        // Slider values typed into the settings panel are written when it closes, and the next
        // start reads them from the same file.
        PlayerRun.Run("bubble", "wait 5; tap Weicome/main/buttons/set; wait 1; type SetPanel/sound 0.3; type SetPanel/music 0.6; tap SetPanel/close; wait 1", prefs);
        string output = PlayerRun.Run("bubble", "wait 5; tap Weicome/main/buttons/set; wait 1; show SetPanel", prefs);
        Assert.Contains("sound slider:0.3", output);
        Assert.Contains("music slider:0.6", output);
    }

    [Fact]
    public void PickedLanguageIsSavedAndUsed()
    {
        // One run picks zh_TW, prints prefs, and reopens the panel, whose title is now in that
        // language and whose zh_TW button is disabled as the current choice.
        string output = PlayerRun.Run("bubble", "wait 5; tap Weicome/main/buttons/set; wait 1; tap SetPanel/language; wait 1; tap LanguagePanel/zh_TW; wait 1; prefs; tap SetPanel/language; wait 1; show LanguagePanel");
        Assert.Contains("language=zh_TW", output);
        Assert.Contains("title \"選擇語言\"", output);
        Assert.Contains("zh_TW [button disabled]", output);
    }

    [Fact]
    public void PlayShowsTheLoadingOverlay()
    {
        string output = PlayerRun.Run("bubble", "wait 5; tap Weicome/main/buttons/play; wait 1; show Main Camera/LoadingPanel");
        Assert.Contains("info \"Loading...\"", output);
    }

    [Fact]
    public void BackKeyOpensTheQuitPanelOnTheMapButNotInARound()
    {
        string prefs = PlayerRun.NewPrefs();
        File.WriteAllText(prefs, "{\"isNewPlayer\": 1, \"user\": \"{\\\"strength\\\":100}\"}");
        string map = "wait 5; tap Main Camera/Weicome/main/buttons/play; wait 4; ";
        // Escape on the map opens QuitPanel and cancel closes it; a second Escape and confirm call
        // Application.Quit and the script stops there, so the echoed last show command never
        // appears.
        string output = PlayerRun.Run("bubble", map + "key Escape; wait 1; show Main Camera/QuitPanel/btns; tap Main Camera/QuitPanel/btns/cancel; "
            + "show Main Camera/QuitPanel; key Escape; wait 1; tap Main Camera/QuitPanel/btns/confirm; show Main Camera/MainMap/top", prefs);
        Assert.Contains("confirm [button]", output);
        Assert.Contains("no object: Main Camera/QuitPanel", output);
        Assert.Contains("Application.Quit", output);
        Assert.DoesNotContain("> show Main Camera/MainMap/top", output);

        // Inside a started round Escape opens no QuitPanel and the pause button stays.
        output = PlayerRun.Run("bubble", map + "tap Main Camera/MainMap/levels/view/scroll/level1/btn; wait 2; tap Main Camera/LevelGamePanel/panel/start/btns/start; "
            + "wait 6; tap Main Camera/GamePlay/player/ring/go; wait 2; key Escape; wait 1; show Main Camera/QuitPanel; show Main Camera/InGameUI/pause", prefs);
        Assert.Contains("no object: Main Camera/QuitPanel", output);
        Assert.Contains("pause [button]", output);
    }

    // No panel of these tests sends out_panel, so the message runs in this process.
    [Fact]
    public void OutPanelConfirmActsOnItsText()
    {
        // Texts are loaded and set to English so id 1042 gives the not-enough-strength prompt
        // checked in the next test, the text OutPanelCommand acts on.
        I18N.init();
        I18N.language = "en_US";
        MainFacade.instance.RegisterCommand("out_panel", typeof(OutPanelCommand));
        // Recorder takes the place of the get_strength command, so confirming only records that
        // name.
        MainFacade.instance.RegisterCommand("get_strength", typeof(Recorder));
        MainFacade.instance.SendNotification("out_panel", I18N.text(1042));
        var log = new StringWriter();
        // The wait lets the panel appear before its confirm button is tapped.
        Player.Command("wait 1", log);
        Player.Command("tap OutPanel/confirm", log);
        Assert.Equal("get_strength", Recorder.last);
        // Confirm also closes the panel, removing it from the open-panel table.
        Assert.False(UILayer.dicPanels.ContainsKey("OutPanel"));
    }

    [Fact]
    public void TextsComeFromStringJsonInEachLanguage()
    {
        I18N.init();
        I18N.language = "zh_CN";
        // Texts are looked up by string key or by number id in the current language.
        Assert.Equal("小丑鱼", I18N.text("f1_name"));
        I18N.language = "en_US";
        Assert.Equal("Not enough strength. Get more now?", I18N.text(1042));
    }

    /// <summary>
    /// Keeps the name of the last notification it ran in a static field, read back by the out_panel
    /// test.
    /// </summary>
    class Recorder : SimpleCommand
    {
        public static string last;
        public override void Execute(INotification notification) { last = notification.Name; }
    }
}
