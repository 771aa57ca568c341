/*
 * Drives the game's menu scenes by text commands and checks what each one shows and saves. Each
 * command sent to Host returns a text snapshot listing the scene name, the active panels and the
 * visible texts. The engine state is static (Engine.Out, Engine.Rng, PlayerPrefs and the MENU
 * fields), so the assembly attribute turns off parallel runs to keep tests from changing it under
 * each other. Each test gets a fresh Play constructor, which resets the output and the seed and
 * then starts the host.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test is a new run of the program, through example/'s scenes and commands.</summary>
public class Play
{
    /// <summary>
    /// Collects every line the engine writes on its own, such as the "open" lines that
    /// QuitEndsAndLinksOpen looks for.
    /// </summary>
    protected readonly StringWriter Output = new StringWriter();
    protected readonly string Started;

    public Play()
    {
        // Output and seed are set before Host.Start so that startup output is captured and runs
        // with the random seed 1 repeat exactly.
        Engine.Out = Output;
        Engine.Rng = new System.Random(1);
        Started = Host.Start();
    }

    /// <summary>
    /// Returns the first loaded script of type T, and throws if there is none.
    /// </summary>
    protected static T Script<T>() => Engine.Scripts().OfType<T>().First();

    protected static string Reload(int level)
    {
        // After loading the level, "wait 0.1" lets the new scene start, and its snapshot is
        // returned.
        Application.LoadLevel(level);
        return Host.Do("wait 0.1");
    }
}

public class MenuTests : Play
{
    [Fact]
    public void StartOpensTheMenuOfTheSavedLanguage()
    {
        Assert.StartsWith("scene: MENU\npanels: CAR_1 MAIN_MENU\ntexts: rec_text=\"RECORD: 0 m\"", Started);
        // The saved LANG value is only read when the scene loads, so the reload is what makes
        // MENU_RUS open.
        PlayerPrefs.SetInt("LANG", 1);
        Assert.StartsWith("scene: MENU_RUS\n", Reload(0));
        Assert.Equal(1, lang.LANG);
    }

    [Fact]
    public void MenuStepsGoForwardAndBack()
    {
        // An unknown command returns a message instead of throwing.
        Assert.Equal("unknown command: FOO", Host.Do("FOO"));
        Assert.Contains("panels: CAR_1 START_1\n", Host.Do("START_GAME"));
        Assert.Contains("panels: CAR_1 START_2\n", Host.Do("START_2_IN"));
        // Each colour button moves forward to START_3, and START_3_OUT steps back to START_2 so
        // that the next colour button can be reached.
        foreach (var (button, colour) in new[] { ("COLOR_1", "RED"), ("COLOR_2", "GREEN"), ("COLOR_3", "BLACK"), ("COLOR_4", "WHITE"), ("COLOR_5", "YELLOW") })
        {
            Assert.Contains("panels: CAR_1 START_3\n", Host.Do(button));
            Assert.Equal(colour, MENU.COLOR);
            Assert.Contains("panels: CAR_1 START_2\n", Host.Do("START_3_OUT"));
        }
        // This moves forward to START_3, where the time-of-day buttons are.
        Host.Do("COLOR_1");
        foreach (var time in new[] { "UTRO", "DAY", "VECHER", "NIGHT", "REAL" })
        {
            Assert.Contains("panels: CAR_1 START_4\n", Host.Do(time));
            Assert.Equal(time, MENU.WEATHER);
            Assert.Contains("panels: CAR_1 START_3\n", Host.Do("START_4_OUT"));
        }
        Host.Do("START_3_OUT");
        Assert.Contains("panels: CAR_1 START_1\n", Host.Do("START_2_OUT"));
        Assert.Contains("panels: CAR_1 MAIN_MENU\n", Host.Do("START_1_OUT"));
        Assert.Contains("panels: CAR_1 OPTIONS\n", Host.Do("OPTIONS_IN"));
        Assert.Contains("panels: CAR_1 MAIN_MENU\n", Host.Do("OPTIONS_OUT"));
    }

    [Fact]
    public void LockedCarsKeepTheChoiceStepUntilTheBestIsHighEnough()
    {
        Host.Do("START_GAME");
        // PREV_CAR on the first car leaves car 1 selected, which is the only car open with a
        // record of 0.
        Assert.Contains("CAR_text=\"Max Speed: 170 Km/h\"", Host.Do("PREV_CAR"));
        Assert.Equal(1, MENU.CURRENT_CAR);
        // Each locked car shows the record it needs next to its speed.
        foreach (var (speed, record) in new[] { (190, 15000), (220, 20000), (250, 35000), (280, 50000) })
            Assert.Contains($"CLOSED_text=\"Need A Have Record: {record} m\" CAR_text=\"Max Speed: {speed} Km/h\"", Host.Do("NEXT_CAR"));
        Host.Do("NEXT_CAR");
        Assert.Equal(5, MENU.CURRENT_CAR);
        // A locked car keeps the menu on START_1 and shows the CLOSED panel.
        Assert.Contains("panels: CLOSED CAR_5 START_1\n", Host.Do("START_2_IN"));

        // The new best is not applied until the scene is loaded again, as the next line shows.
        PlayerPrefs.SetInt("BEST", 20000);
        Assert.Contains("CLOSED CAR_5 START_1\n", Host.Do("START_2_IN"));
        Assert.Contains("rec_text=\"RECORD: 20000 m\"", Reload(1));
        Host.Do("START_GAME");
        Assert.DoesNotContain("CLOSED", Host.Do("NEXT_CAR"));
        // With a best of 20000, the 15000 and 20000 cars are open, and the 35000 car stays closed.
        Assert.Contains("panels: CAR_3 START_1\n", Host.Do("NEXT_CAR"));
        Assert.Contains("CLOSED_text=\"Need A Have Record: 35000 m\"", Host.Do("NEXT_CAR"));
        Host.Do("PREV_CAR");
        Assert.Contains("panels: CAR_3 START_2\n", Host.Do("START_2_IN"));
    }

    [Fact]
    public void DriveTypeLoadsTheGameSceneOfTheMenu()
    {
        foreach (var (button, privod) in new[] { ("PRIVOD_PERED", 1), ("PRIVOD_ZAD", 0), ("PRIVOD_ALL", 2) })
        {
            // The loading object is taken from the menu before the press, because the press loads
            // GAME.
            var loading = Scenes.Field(Script<MENU>(), "LOADING_");
            Assert.StartsWith("scene: GAME\n", Host.Do(button));
            Assert.True(loading.activeSelf);
            Assert.Equal(privod, MENU.PRIVOD);
            // Loads the menu again so that the next drive button can be pressed.
            Reload(1);
        }
        Host.Do("CHANGE_LANGUAGE");
        Assert.StartsWith("scene: GAME_RUS\n", Host.Do("PRIVOD_ALL"));
        Assert.Equal(2, MENU_RUS.PRIVOD);
    }

    [Fact]
    public void OptionsSaveControlsAndVolumes()
    {
        // In a fresh run, CONTROL is 0, both sliders are at 1 and HD is off.
        Assert.Equal(0, PlayerPrefs.GetInt("CONTROL"));
        Assert.Contains("soundSlider: 1\nmusicSlider: 1\nHD: off", Host.Do("OPTIONS_IN"));
        // Moving a slider saves its value and applies it straight away, to AudioListener for music
        // and to the camera's AudioSource for sound.
        Host.Do("musicSlider 0.4");
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("MUSICS"));
        Assert.Equal(0.4f, AudioListener.volume);
        Host.Do("soundSlider 0.2");
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("SOUNDS"));
        Assert.Equal(0.2f, Camera.main.GetComponent<AudioSource>().volume);
        Host.Do("HD on");
        Assert.True(MENU.HD_GRAPHICS);
        foreach (var (button, control) in new[] { ("CONTROL_RUL", 1), ("CONTROL_G_SENSOR", 2), ("CONTROL_BNUTTONS", 0) })
        {
            Host.Do(button);
            Assert.Equal(control, PlayerPrefs.GetInt("CONTROL"));
        }
        // After a reload, the options panel shows the saved values again.
        Reload(1);
        Assert.Contains("soundSlider: 0.2\nmusicSlider: 0.4\nHD: on", Host.Do("OPTIONS_IN"));
        Host.Do("HD off");
        Assert.False(MENU.HD_GRAPHICS);
    }

    [Fact]
    public void ChangeLanguageOpensTheOtherMenu()
    {
        var russian = Host.Do("CHANGE_LANGUAGE");
        Assert.StartsWith("scene: MENU_RUS\n", russian);
        Assert.Contains("rec_text=\"РЕКОРД: 0 m\"", russian);
        Assert.Equal(1, PlayerPrefs.GetInt("LANG"));
        Assert.Contains("CAR_text=\"Максимальная скорость: 170 Км/час\"", Host.Do("START_GAME"));
        Assert.StartsWith("scene: MENU\n", Host.Do("CHANGE_LANGUAGE"));
        Assert.Equal(0, PlayerPrefs.GetInt("LANG"));
    }

    [Fact]
    public void QuitEndsAndLinksOpen()
    {
        // Link buttons write an "open" line to Output instead of returning one, and only QUIT_GAME
        // sets Engine.QuitCalled.
        Host.Do("RATE_GAME");
        Host.Do("OTHERS_GAMES");
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.roadgame2\n", Output.ToString());
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.othergame\n", Output.ToString());
        Assert.False(Engine.QuitCalled);
        Host.Do("QUIT_GAME");
        Assert.True(Engine.QuitCalled);
    }
}
