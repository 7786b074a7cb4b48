/*
 * Checks the loading scene, pause, restart and home from pause, high scores across two runs of the
 * program, and the settings screen, all through commands and PlayerPrefs. Each test begins at the
 * menu that the constructor's one second of frames reaches.
 */
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Loading, pause, high scores and settings.</summary>
public class MenuTests : GameTest
{
    [Fact]
    public void LoadingSwitchesToTheMenuAndSavesFullVolume()
    {
        // Starting again shows the loading scene first, and within a second it gives way to the
        // menu's UIManager.
        Play.Start();
        Assert.NotNull(Object.FindObjectOfType<ManagerLoading>());
        Assert.True(RunUntil(() => Object.FindObjectOfType<UIManager>() != null, 1));
        Assert.Null(Object.FindObjectOfType<ManagerLoading>());
        Engine.Frame();
        Assert.Contains("button Classic", Do("show"));
        Assert.Contains("Analytics: OpenGame", printed.ToString());
        Assert.Equal(1, PlayerPrefs.GetFloat("Audio"));
    }

    [Fact]
    public void PauseFreezesTimeAndResumes()
    {
        Classic();
        Engine.Run(2);
        Do("click Pause");
        Assert.Equal(0, Time.timeScale);
        var screen = Do("show");
        Assert.Contains("button Resume", screen);
        Assert.DoesNotContain("button Pause", screen);
        // While paused, an enemy that moved before stays exactly where it was after a further
        // second.
        var before = Enemies[0].transform.position;
        Engine.Run(1);
        Assert.Equal(before, Enemies[0].transform.position);
        Do("click Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("button Pause", Do("show"));
    }

    [Fact]
    public void RestartFromPauseBeginsAtLevelOneOnAClearField()
    {
        Classic();
        Assert.True(RunUntil(() => UI.genEnemy_Left.level == 1, 30));
        Engine.Run(1);
        Do("click Pause", "click Restart");
        // Restart drops the level back to 0 and clears the enemies and the level caption; the
        // caption returns as Level 1 after 1.5 s.
        Assert.Equal(0, UI.genEnemy_Left.level);
        Assert.Empty(Enemies);
        Assert.DoesNotContain("LevelText", Do("show"));
        Engine.Run(1.5f);
        Assert.Contains("text LevelText Level 1", Do("show"));
    }

    [Fact]
    public void HomeFromPauseGoesBackToTheMenuOnAClearField()
    {
        Classic();
        Engine.Run(3);
        Do("click Pause", "click Home");
        var screen = Do("show");
        Assert.Contains("button Classic", screen);
        Assert.DoesNotContain("ship", screen);
        Assert.Empty(Enemies);
        // Leaving from pause must also undo the pause's timeScale of 0.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void HighScoresAreKeptFromOneRunToTheNext()
    {
        PlayerPrefs.SetInt("ScoreClassic", 120);
        PlayerPrefs.SetInt("ScoreFreeStyle", 30);
        // A second process runs Game.dll with its commands piped in, so the scores set here are
        // expected to be read back by another run of the program.
        var game = Process.Start(new ProcessStartInfo("dotnet", "Game.dll")
        {
            WorkingDirectory = System.AppContext.BaseDirectory, RedirectStandardInput = true, RedirectStandardOutput = true,
        });
        game.StandardInput.Write("wait 1\nclick HighScore\nshow\nclick Back\nshow\n");
        game.StandardInput.Close();
        var output = game.StandardOutput.ReadToEnd();
        game.WaitForExit();
        Assert.Contains("text ScoreClassic 120", output);
        Assert.Contains("text ScoreFreeStyle 30", output);
        // Only the output after the last echoed show, the one after Back, is checked for the
        // menu's Classic button.
        Assert.Contains("button Classic", output.Substring(output.LastIndexOf("> show")));
    }

    [Fact]
    public void SettingsAreSavedAndUsed()
    {
        Do("click Setting", "click Touch");
        Assert.Equal(1, PlayerPrefs.GetInt("Move"));
        Do("click Sound");
        Assert.Equal(0, AudioListener.volume);
        Assert.Contains("image Sound 1 SoundOff", Do("show"));
        Do("click Sound");
        Assert.Equal(1, AudioListener.volume);
        Assert.Contains("image Sound 1 SoundOn", Do("show"));
        Do("slide Audio 0.4");
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("Audio"), 3);
        Assert.Equal(0.4f, AudioListener.volume, 3);
        Do("click Back", "click Rate");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", printed.ToString());

        // Starting the program again in-process checks that the volume and the Touch choice are
        // loaded back from PlayerPrefs.
        Play.Start();
        Engine.Run(1);
        Do("click Setting");
        Assert.Equal(0.4f, UI.audioSlider.value, 3);
        Assert.Contains("image OptionTouchMark", Do("show"));
        Assert.DoesNotContain("image OptionDirectMark", Do("show"));
    }
}
