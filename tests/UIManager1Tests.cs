// UIManager1's jobs, played through the example's scene.
using System;
using UnityEngine;
using Xunit;
using static Program;

public class UIManager1Tests : IDisposable
{
    /// <summary>
    /// Console output is captured here, so tests can search the ad, screen and scene lines the code
    /// prints.
    /// </summary>
    readonly System.IO.StringWriter output = new();

    public UIManager1Tests()
    {
        Console.SetOut(output);
        // Android with RemoveAds 0 is the setting under which GameOver and PauseAndResume expect
        // interstitial lines. NoAd changes one of the two.
        PlayerPrefs.SetInt("RemoveAds", 0);
        Application.platform = RuntimePlatform.Android;
    }

    public void Dispose() => Application.platform = RuntimePlatform.LinuxPlayer;

    /// <summary>
    /// PlayerPrefs and Time are static and outlive each test, so every scene resets showHelp and
    /// timeScale. A showHelp of 0 makes Start open storyDailog.
    /// </summary>
    static UIManager1 Scene(int showHelp = 1)
    {
        PlayerPrefs.SetInt("showHelp", showHelp);
        Time.timeScale = 1;
        var ui = BuildScene();
        RunFrames(ui, 1);
        return ui;
    }

    static void AudiosOn(UIManager1 ui, bool on) => Assert.All(ui.stopAudios, audio => Assert.Equal(on, audio.enabled));

    [Fact]
    public void FirstPlayShowsTheStory()
    {
        Assert.Equal("storyDailog", OpenDialogs(Scene(0)));
        Assert.Equal("", OpenDialogs(Scene(1)));
    }

    [Fact]
    public void StoryLeadsThroughHelp()
    {
        var ui = Scene(0);
        ui.StoryOK();
        Assert.Equal("helpDailog", OpenDialogs(ui));
        ui.HelpOK();
        Assert.Equal("story1Dailog", OpenDialogs(ui));
        Assert.Equal(1, PlayerPrefs.GetInt("showHelp"));
        ui.Story1OK();
        Assert.Equal("", OpenDialogs(ui));
    }

    [Theory]
    [InlineData(true, "gameWinDailog", "Level Win", "ONLEVELWIN")]
    [InlineData(false, "gameLoseDailog", "Level Lose", "ONLEVELLOSE")]
    public void GameOver(bool win, string dialog, string screen, string position)
    {
        var ui = Scene();
        ui.GameOverUI(win);
        Assert.Equal(dialog, OpenDialogs(ui));
        AudiosOn(ui, false);
        // Eleven frames give 1.1 s of game time, so Invoke calls due by then fire before the ad
        // lines are checked.
        RunFrames(ui, 11);
        Assert.Contains(screen, output.ToString());
        Assert.Contains(position, output.ToString());
    }

    [Fact]
    public void PauseAndResume()
    {
        var ui = Scene();
        ui.PauseGame();
        Assert.Equal(0.001f, Time.timeScale);
        Assert.Equal("pauseDailog", OpenDialogs(ui));
        AudiosOn(ui, false);
        Assert.Contains("ONPAUSE", output.ToString());
        ui.ResumeGame();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("", OpenDialogs(ui));
        AudiosOn(ui, true);
    }

    [Theory]
    [InlineData("RestartGame", "GamePlay", 5)]
    [InlineData("FreeKillRestart", "FreeKillMode", 5)]
    [InlineData("MainMenu", "MainMenu", 5)]
    [InlineData("NextLevel", "GamePlay", 6)]
    public void SceneLoads(string button, string scene, int currentLevel)
    {
        PlayerPrefs.SetInt("CurrentLevel", 5);
        var ui = Scene();
        // Fakes a paused game with the button's own dialog open, so the later timeScale check
        // shows the button restored it to 1.
        Time.timeScale = 0.001f;
        (button == "NextLevel" ? ui.gameWinDailog : ui.pauseDailog).gameObject.SetActive(true);
        typeof(UIManager1).GetMethod(button).Invoke(ui, null);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("LoadingDailog", OpenDialogs(ui));
        // Stub progress reaches 1 on the fourth frame, which leaves a fifth for a coroutine
        // waiting on the load to finish before fillAmount is read.
        RunFrames(ui, 5);
        Assert.Equal(1, ui.loadingSlider.fillAmount);
        Assert.Contains(scene, output.ToString());
        // Only NextLevel moves CurrentLevel, from 5 to 6; the other buttons leave it at 5.
        Assert.Equal(currentLevel, PlayerPrefs.GetInt("CurrentLevel"));
    }

    [Theory]
    [InlineData(3, 4, true)]
    [InlineData(2, 3, true)]
    [InlineData(10, 3, false)]
    public void UnlockRule(int currentLevel, int unlockLevels, bool nextShown)
    {
        // UnlockLevels starts at 3. Winning level 3 raises it to 4, level 2 leaves it at 3, and
        // level 10 leaves it at 3 with the next button hidden.
        PlayerPrefs.SetInt("CurrentLevel", currentLevel);
        PlayerPrefs.SetInt("UnlockLevels", 3);
        var ui = Scene();
        ui.GameOverUI(true);
        Assert.Equal(unlockLevels, PlayerPrefs.GetInt("UnlockLevels"));
        Assert.Equal(nextShown, ui.nextButton.activeSelf);
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, 1)]
    [InlineData(RuntimePlatform.LinuxPlayer, 0)]
    public void NoAd(RuntimePlatform platform, int removeAds)
    {
        // Either a non-mobile platform or RemoveAds 1 must keep every interstitial away through a
        // win, a loss, the 1.1 s delay and a pause.
        Application.platform = platform;
        PlayerPrefs.SetInt("RemoveAds", removeAds);
        var ui = Scene();
        ui.GameOverUI(true);
        ui.GameOverUI(false);
        RunFrames(ui, 11);
        ui.PauseGame();
        Assert.DoesNotContain("interstitial", output.ToString());
    }
}
