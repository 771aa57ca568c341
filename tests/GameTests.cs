/*
 * Plays the game through Host.Do as a player would: menu buttons, drives, hits, waits and keys.
 * Each test checks the printed state text, PlayerPrefs, or engine values such as time scale,
 * volume and object positions. Some checks skip Host and reach into scripts directly, setting
 * GAME's static fields or sending trigger and collision messages.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
    /// <summary>
    /// Only the state after the last command is returned.
    /// </summary>
    static string Run(params string[] commands)
    {
        var state = "";
        foreach (var command in commands) state = Host.Do(command);
        return state;
    }

    /// <summary>
    /// Each crash is a hit followed by a 2.5 s wait; Crash(3) sends six commands.
    /// </summary>
    static string Crash(int times) => Run(Enumerable.Repeat(new[] { "hit", "wait 2.5" }, times).SelectMany(c => c).ToArray());

    /// <summary>
    /// Templates are outside the scene, so only spawned traffic is counted.
    /// </summary>
    static GameObject[] Traffic() => Engine.Scripts().OfType<move_car>().Select(m => m.gameObject).ToArray();

    [Fact]
    public void RunStartsWithTheChosenCarColourAndVolumes()
    {
        Host.Do("musicSlider 0.4");
        Host.Do("soundSlider 0.2");
        var state = Run("NEXT_CAR", "COLOR_5", "DAY", "PRIVOD_ZAD");
        // The active car is CAR2 after one NEXT_CAR, and the lives counter starts at 3.
        Assert.StartsWith("scene: GAME\npanels: SKY CAR2 GUI9\ntexts: txt=\"\" txt2=\"3\"", state);
        Assert.Contains("car: CAR2, yellow", state);
        // The music slider drives the global listener volume, while the sound slider sets the
        // camera's audio source.
        Assert.Equal(0.4f, AudioListener.volume);
        Assert.Equal(0.2f, Camera.main.GetComponent<AudioSource>().volume);

        // After switching language, the same buttons lead to GAME_RUS.
        Run("PAUSE_MENU", "CHANGE_LANGUAGE");
        state = Run("NEXT_CAR", "NEXT_CAR", "COLOR_1", "NIGHT", "PRIVOD_ALL");
        Assert.StartsWith("scene: GAME_RUS\npanels: SKY CAR3 GUI9\n", state);
        Assert.Contains("car: CAR3, red", state);
    }

    [Fact]
    public void HudShowsDistanceBestAndTheClock()
    {
        // Each time-of-day button gives its own clock text three seconds into the run.
        foreach (var (time, clock) in new[] { ("UTRO", "7 AM"), ("DAY", "12 PM"), ("VECHER", "7 PM"), ("NIGHT", "11 PM") })
        {
            Run("PAUSE_MENU", "COLOR_1", time, "PRIVOD_ZAD");
            Assert.Contains($"txt=\"{clock}\"", Host.Do("wait 3"));
        }
        Host.Do("drive 20");
        // The third text is expected to show the distance at 36 s, the best at 38 s and the
        // distance again at 48 s.
        Assert.Contains("txt3=\"20 m\"", Host.Do("wait 36"));
        Assert.Contains("txt3=\"Best: 0 m\"", Host.Do("wait 2"));
        Assert.Contains("txt3=\"20 m\"", Host.Do("wait 10"));
    }

    [Fact]
    public void RecordBannerShowsOnceForFiveSeconds()
    {
        // With a best of 30, the first 20 m is no record, but 40 m is.
        PlayerPrefs.SetInt("BEST", 30);
        Run("COLOR_1", "DAY", "PRIVOD_ZAD");
        Host.Do("drive 20");
        Assert.DoesNotContain("NEW_RECORD", Host.Do("wait 0.1"));
        Host.Do("drive 20");
        // The banner is still up at 4.6 s and gone at 5.6 s. It does not come back for the same
        // run, even after further driving.
        Assert.Contains("NEW_RECORD", Host.Do("wait 0.1"));
        Assert.Contains("NEW_RECORD", Host.Do("wait 4.5"));
        Assert.DoesNotContain("NEW_RECORD", Host.Do("wait 1"));
        Host.Do("drive 100");
        Assert.DoesNotContain("NEW_RECORD", Host.Do("wait 0.1"));
    }

    [Fact]
    public void HitsCostLivesUntilTheGameIsOver()
    {
        Run("COLOR_1", "DAY", "PRIVOD_ZAD", "drive 30");
        Assert.Contains("txt2=\"2\"", Host.Do("hit"));
        Assert.Contains("lives icon: red", Host.Do("wait 1"));
        // A second hit 1 s after the first costs a life only about a second later, and the icon is
        // white again afterwards.
        Assert.Contains("txt2=\"2\"", Host.Do("hit"));
        Assert.Contains("txt2=\"2\"", Host.Do("wait 0.5"));
        Assert.Contains("txt2=\"1\"", Host.Do("wait 0.5"));
        Assert.Contains("lives icon: white", Host.Do("wait 2.5"));
        // The third hit ends the game. OLD shows the previous saved value of 0, while BEST and
        // CURRENT show 30.
        var over = Crash(1);
        Assert.Contains("panels: SKY CAR1 FINAL_WINDOW\ntexts: OLD=\"OLD : 0 m\" BEST=\"BEST : 30 m\" CUR=\"CURRENT : 30 m\" NEW_REC_TEXT=\"\"\n", over);
        // After the game ends, OLD holds this run's distance and BEST holds the larger of the two.
        Assert.Equal((30, 30), (PlayerPrefs.GetInt("OLD"), PlayerPrefs.GetInt("BEST")));

        Run("PAUSE_MENU", "CHANGE_LANGUAGE", "COLOR_1", "DAY", "PRIVOD_ZAD", "drive 10");
        over = Crash(3);
        // A shorter run leaves BEST at 30. The window's OLD shows the 30 saved by the previous
        // run, while 10 is what is stored now.
        Assert.Contains("texts: OLD=\"ПРОШЛЫЙ : 30 m\" BEST=\"ЛУЧШИЙ : 30 m\" CUR=\"ТЕКУЩИЙ : 10 m\"\n", over);
        Assert.Equal((10, 30), (PlayerPrefs.GetInt("OLD"), PlayerPrefs.GetInt("BEST")));
    }

    [Fact]
    public void PauseStopsTimeAndItsButtonsWork()
    {
        // The short wait lets the game scene finish starting before the key is pressed.
        Run("COLOR_1", "DAY", "PRIVOD_ZAD", "drive 10", "wait 0.1");
        var paused = Host.Do("key Escape");
        Assert.Contains("PAUSES_WIN\ntexts:\ncar:", paused);
        Assert.Contains("time scale: 0;", paused);
        // At time scale 0 every deltaTime is 0, so a paused second changes nothing in the state.
        Assert.Equal(paused, Host.Do("wait 1"));
        var resumed = Host.Do("PAUSE_RESUME");
        Assert.Contains("GUI9\ntexts: txt=", resumed);
        Assert.Contains("time scale: 1;", resumed);
        Assert.NotEqual(resumed, Host.Do("wait 1"));
        // Slow-down sets time scale 0.3. Pausing drops it to 0 and resuming restores 0.3 rather
        // than 1.
        GAME.SLOW_DOWN = true;
        Assert.Contains("time scale: 0.3;", Host.Do("wait 0.1"));
        Assert.Contains("time scale: 0;", Host.Do("key Escape"));
        Assert.Contains("time scale: 0.3;", Host.Do("PAUSE_RESUME"));

        Host.Do("RATE_GAME");
        // The stub's OpenURL and the ad stub both write to the engine's output, which is what
        // these checks read.
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.roadgame\n", Output.ToString());
        Assert.StartsWith("scene: GAME\n", Host.Do("PAUSE_RESTART"));
        Assert.Contains("interstitial", Output.ToString());
        Assert.StartsWith("scene: MENU\n", Host.Do("PAUSE_MENU"));
        Run("CHANGE_LANGUAGE", "PRIVOD_ZAD");
        Assert.StartsWith("scene: GAME_RUS\n", Host.Do("PAUSE_RESTART"));
        Assert.StartsWith("scene: MENU_RUS\npanels: CAR_1 MAIN_MENU\n", Host.Do("PAUSE_MENU"));
        Host.Do("PRIVOD_ZAD");
        Host.Do("PAUSE_QUIT");
        Assert.True(Engine.QuitCalled);
    }

    [Fact]
    public void RoadLaysTheNextPieceAndRemovesThePassedOne()
    {
        Run("COLOR_1", "DAY", "PRIVOD_ZAD");
        var road = Script<ROAD_PART>();
        var stranger = Script<TRAFIC_MANAGER>().CAR1.GetComponent<Collider>();
        // Neither the road piece nor any end trigger reacts to a collider that is not the player's
        // car: no new piece and no traffic appear.
        Engine.Send(road.gameObject, "OnTriggerEnter", stranger);
        foreach (var end in Engine.Scripts().OfType<delete_prev_road>().ToList()) Engine.Send(end.gameObject, "OnTriggerEnter", stranger);
        Assert.Contains("road pieces at z: 5\ntraffic: 0 cars", Host.Do("wait 0.1"));

        // Driving 10 passes the piece at z 5, which lays the next one at 108.2 (a spacing of
        // 103.2) and spawns six traffic cars.
        Assert.Contains("road pieces at z: 5, 108.2\ntraffic: 6 cars", Host.Do("drive 10"));
        var next = Engine.Scripts().OfType<ROAD_PART>().Last().transform.position;
        Assert.Equal((986f, 0f), (next.x, next.y));
        // Driving from 10 to 110 passes ROAD_END at 105, which removes the first piece, and also
        // the new piece at 108.2, which lays one at 211.4.
        Assert.Contains("road pieces at z: 108.2, 211.4\n", Host.Do("drive 100"));
    }

    [Fact]
    public void TrafficComesInWavesDrivesAndGoes()
    {
        Run("COLOR_1", "DAY", "PRIVOD_ZAD");
        // These are the allowed x lanes for each side: SIDE 0 cars use the ahead lanes and SIDE 1
        // cars use the toward lanes.
        float[] ahead = { 993.82f, 990.45f, 997.7768f }, toward = { 981.6265f, 978.35f, 974.69f };
        var sizes = new System.Collections.Generic.HashSet<int>();
        // The first drive reaches the first piece, and each later drive of 103.2 passes one more
        // piece, spawning one wave each time.
        for (var wave = 0; wave < 15; wave++)
        {
            var before = Traffic();
            Host.Do("drive " + (wave == 0 ? 10 : 103.2));
            var camera = Camera.main.transform.position.z;
            var cars = Traffic().Except(before).ToList();
            sizes.Add(cars.Count);
            foreach (var car in cars)
            {
                var p = car.transform.position;
                Assert.Contains(p.x, car.GetComponent<move_car>().SIDE == 0 ? ahead : toward);
                // Every new car appears between 150 and 449 units ahead of the camera.
                Assert.InRange(p.z - camera, 150, 449);
            }
        }
        // Across the 15 waves, the only wave sizes seen are 0, 4 and 6.
        Assert.Equal(new[] { 0, 4, 6 }, sizes.OrderBy(n => n));

        var first = Traffic().ToDictionary(c => c, c => c.transform.position.z);
        Host.Do("wait 1");
        // In one second, SIDE 0 cars move about +13 in z and SIDE 1 cars about -13, within 1.
        foreach (var (car, z) in first)
            Assert.Equal(car.GetComponent<move_car>().SIDE == 0 ? 13 : -13, car.transform.position.z - z, 1);
        // Headlights are on at 5:00 and from 18:00, and off between 6:00 and 17.9.
        foreach (var (hour, lights) in new[] { (5f, true), (6f, false), (17.9f, false), (18f, true) })
        {
            GAME.HOUR = hour;
            Host.Do("wait 3");
            Assert.All(Traffic(), car => Assert.Equal(lights, car.GetComponent<move_car>().LIGHTS.activeSelf));
        }
        var (a, b) = (Traffic()[0], Traffic()[1]);
        // Two traffic cars that collide are both gone by the next frame.
        Host.Collide(a, b);
        Host.Do("wait 0.1");
        Assert.DoesNotContain(a, Traffic());
        Assert.DoesNotContain(b, Traffic());

        // Cars left 1000 units behind the camera are removed within three seconds.
        Camera.main.transform.position += new Vector3(0, 0, 1000);
        Host.Do("wait 3");
        Assert.Empty(Traffic());
    }

    [Fact]
    public void RainComesAndGoes()
    {
        Run("COLOR_1", "DAY", "PRIVOD_ZAD");
        // Rain follows a fixed timeline: storm after about 70 s, then a build-up with sound, a
        // fade, and clear skies again near 127 s. Rain returns about 190 s after that.
        Assert.Contains("sky: Clear, z 0\nrain: none, sound muted", Host.Do("wait 69"));
        Assert.Contains("sky: Storm, z 0\nrain: emitting 1, sound muted", Host.Do("wait 2"));
        Assert.Contains("rain: emitting 29, sound muted", Host.Do("wait 12"));
        Assert.Contains("rain: emitting 32, sound on", Host.Do("wait 1.5"));
        Assert.Contains("rain: emitting 59, sound on", Host.Do("wait 36"));
        Assert.Contains("sky: Storm, z 0\nrain: emitting 38, sound on", Host.Do("wait 5"));
        Assert.Contains("sky: Clear, z 0\nrain: none, sound muted", Host.Do("wait 5"));
        Assert.Contains("rain: none", Host.Do("wait 117"));
        Assert.Contains("rain: emitting", Host.Do("wait 73"));
    }

    [Fact]
    public void SkyStaysOnTheCamera()
    {
        Run("COLOR_1", "DAY", "PRIVOD_ZAD");
        // The sky copies the camera's z, here moved 50 by the drive.
        Assert.Contains("sky: Clear, z 50\n", Host.Do("drive 50"));
    }
}
