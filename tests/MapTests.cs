using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

public class MapTests : IDisposable
{
    public void Dispose()
    {
        Singleton<GameManager>.Instance.LoadMap("tests");
    }

    internal static GameManager Start(int lastLevel = 1, RuntimePlatform platform = RuntimePlatform.WindowsPlayer)
    {
        Host.Reset();
        Scenes.Register();
        UserData.SetValue("LastOpenLevel", lastLevel);
        Host.SetPlatform(platform);
        Application.LoadLevel(0);
        Host.Run(1f);
        Host.SetPlatform(RuntimePlatform.WindowsPlayer);
        return Singleton<GameManager>.Instance;
    }

    internal static void Press(string button)
    {
        Assert.True(Play.ClickButton(button), button + "\n" + Play.Describe());
        Host.Run(1.5f);
    }

    [Fact]
    public void TheStartLandsOnTheMapWithLevelsOpenUpToTheLastReached()
    {
        GameManager game = Start();

        Assert.Equal("Map", Application.loadedLevelName);
        MapLevel[] levels = Object.FindObjectsOfType<MapLevel>();
        Assert.Equal(game.MaxLevel, levels.Length);
        Assert.All(levels, l => Assert.Equal(l.Level <= 1, l.GetComponent<MAButton>().Enabled));
        Assert.All(levels, l => Assert.Equal(l.Level > 1, l.LockObject.activeSelf));
        Assert.NotNull(Object.FindObjectOfType<MALog>());
    }

    [Fact]
    public void AnOpenLevelOpensItsPreLevelScreenAndPlayStartsIt()
    {
        GameManager game = Start();

        Press("Level1");
        Assert.Equal("PreLevelScreen", UIManager.TopScreen);
        Assert.Equal("Level 1", Object.FindObjectOfType<PreLevelScreenController>().LevelLabel.text);

        Press("Play");
        Play.UntilPlaying();
        Assert.Equal(GameManager.PlayState.Playing, game.CurLevelState);
        Assert.Equal(1, game.CurrentLevel);
    }

    [Fact]
    public void APopupOnTheMapCoversTheMapsHud()
    {
        Start();

        Press("Level1");
        Press("GemMachine");

        Assert.Equal("PreLevelScreen", UIManager.TopScreen);
        Assert.Null(Object.FindObjectOfType<GemMachine>());
    }

    [Fact]
    public void WithNoLivesLeftPlayShowsTheNoMoreLivesScreen()
    {
        GameManager game = Start();
        for (int i = 0; i < 5; i++)
        {
            Singleton<UserData>.Instance.DeductLife();
        }

        Press("Level1");
        Press("Play");

        Assert.Equal("NoMoreLives", UIManager.TopScreen);
        Assert.Equal("Map", Application.loadedLevelName);
        Assert.Equal(GameManager.PlayState.NotPlaying, game.CurLevelState);
    }

    [Fact]
    public void NextOnTheCompletedScreenReturnsToTheMapWithTheNextLevelOpen()
    {
        Start();
        Press("Level1");
        Press("Play");
        Play.UntilPlaying();
        for (int shot = 0; shot < 5 && Play.InProgress; shot++)
        {
            Play.Shoot(Object.FindObjectsOfType<Pinn>().First(p => p.Mode == Pinn.PegMode.Red).transform.position);
        }
        Play.UntilEnded();
        Host.Run(3f);

        Press("Next");

        Assert.Equal("Map", Application.loadedLevelName);
        Assert.True(Object.FindObjectsOfType<MapLevel>().Single(l => l.Level == 2).GetComponent<MAButton>().Enabled);
        MapLevel first = Object.FindObjectsOfType<MapLevel>().Single(l => l.Level == 1);
        Assert.Equal(UserData.GetValueInt("LevelStars1", 0), first.Stars.Count(s => s.activeSelf));
    }

    [Fact]
    public void TheBackKeyOnTheMapOpensQuitAppAndItsOkQuits()
    {
        Start();

        Host.PressKey(KeyCode.Escape);
        Host.Run(1f);
        Assert.Equal("QuitApp", UIManager.TopScreen);

        Press("OK");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void SettingsSwitchMusicAndSoundOffAndKeepThemAfterARestart()
    {
        Start();

        Press("Music");
        Press("Sound");
        RestartApp.Begin();
        Host.Run(3f);

        Assert.Equal("Map", Application.loadedLevelName);
        Assert.False(UserData.GetValueBool("MusicOn", true));
        Assert.False(UserData.GetValueBool("FxOn", true));
        SettingsController settings = Object.FindObjectOfType<SettingsController>();
        Assert.Same(settings.MusicSpriteOff, settings.MusicButton.GetComponent<SpriteRenderer>().sprite);
        Assert.Same(settings.FxSpriteOff, settings.FxButton.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void TheSettingsOfAScreenLeftStopHearingThePause()
    {
        Start();
        Press("Level1");
        Press("Play");
        Play.UntilPlaying();
        Press("Settings");
        Press("Settings");
        Press("Menu");
        Assert.Equal("Map", Application.loadedLevelName);

        Delegate paused = (Delegate)typeof(GameManager).GetField("OnPauseStateChanged", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        Assert.DoesNotContain(paused.GetInvocationList(), h => h.Target is SettingsController s && s == null);
    }

    [Fact]
    public void LeavingALevelAfterTheFirstShotAsksThroughQuitLevelAndReturnsToTheMap()
    {
        GameManager game = Start();
        Press("Level1");
        Press("Play");
        Play.UntilPlaying();
        Play.Shoot(new Vector2(3.2f, -4.5f));

        Press("Menu");
        Assert.Equal("QuitLevel", UIManager.TopScreen);
        Assert.Equal(GameManager.PlayState.Paused, game.CurLevelState);

        Press("OK");
        Assert.Equal("Map", Application.loadedLevelName);
        Assert.Equal(4, Singleton<UserData>.Instance.Lives);
    }

    [Fact]
    public void LivesComeBackOneARefillTimeAfterTheyWereTaken()
    {
        Host.Reset();
        UserData.SetValue("Lives", 2);
        UserData.SetValue("LifeLostDateTime", DateTime.UtcNow.AddSeconds(-2.5 * 1200).ToBinary().ToString());
        UserData user = Singleton<UserData>.Instance;

        Assert.Equal(2, user.Lives);
        Assert.True(user.TimeUntilNextLife().TotalSeconds > 0);
        Assert.Equal(4, user.Lives);
        Assert.Equal(5, user.MaxLives);
    }
}
