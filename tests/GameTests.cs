/*
 * Xunit tests that drive the game's scripts over the engine defined in UnityEngine.cs, using the
 * scene builder from example/Program.cs. The constructor resets the PlayerPrefs keys, screen size,
 * ad counters, menu page and scene list that earlier tests change. The helpers Play, Frames and
 * Bring, along with Engine.Click, then move each scenario on frame by frame. All tests share the
 * engine's static state, so the assembly attribute turns off parallel runs. Time.timeScale and
 * GUI_Controller's statics are not reset by the constructor; LevelStartResetsTheState checks that
 * loading a level resets them.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads its scene with the example's scene builder and drives frames and clicks.
public class GameTests
{
    public GameTests()
    {
        // Zero is also what the stub's GetInt returns for a missing key, so each test starts as if
        // nothing were saved.
        foreach (string key in new[] { "music", "minimap", "Quality", "currentLevel", "campaign2Completed", "soundfx" })
            PlayerPrefs.SetInt(key, 0);
        Screen.width = 1280;
        Screen.height = 800;
        Advertisement.isSupported = Advertisement.initialized = false;
        Advertisement.shown = 0;
        CurrentLevel.levelcount = 1;
        Engine.levels = new[] { "Menu", "GamePlay2" };
        Engine.builder = Scenes.Build;
    }

    /// <summary>
    /// The one frame after LoadLevel builds the scene and runs Awake, Start, Update and OnGUI once,
    /// so asserts straight after Play see the level's setup.
    /// </summary>
    static void Play(int level, string scene = "GamePlay2")
    {
        PlayerPrefs.SetInt("currentLevel", level);
        Application.LoadLevel(scene);
        Engine.Frame();
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    static GameObject Find(string name) => Engine.scene.First(g => g.name == name);

    static int Count(string prefix) => Engine.scene.Count(g => g.name.StartsWith(prefix));

    /// <summary>
    /// Each screen has its own trigger, followed by twelve frames so that any delayed screen has
    /// time to appear before the test looks at drawn.
    /// </summary>
    static void Bring(string screen)
    {
        if (screen == "pause") Engine.Click(50, 150);
        if (screen == "success") GUI_Controller.KilledAnimals = GameController.enemiesShouldDie;
        // Setting resume to false yields false, and its negation true goes to missionfailed, so
        // one line sets both.
        if (screen == "failed") GUI_Controller.missionfailed = !(GUI_Controller.resume = false);
        Frames(12);
    }

    [Theory]
    [InlineData(1, 0, 1, true, true, 0.6f, LightShadows.Soft)]
    [InlineData(0, 2, 0, false, false, 0.1f, LightShadows.None)]
    public void LevelStartAppliesTheSettings(int music, int minimap, int quality, bool musicOn, bool minimapShown, float intensity, LightShadows shadows)
    {
        PlayerPrefs.SetInt("music", music);
        PlayerPrefs.SetInt("minimap", minimap);
        PlayerPrefs.SetInt("Quality", quality);
        Screen.sleepTimeout = 0;
        Play(1);
        GameController game = Find("GameController").GetComponent<GameController>();
        // Row one expects music 1 to turn both music objects on, minimap 0 to show the minimap,
        // and quality 1 to give intensity 0.6 with soft shadows; row two expects the reverse.
        Assert.Equal(new[] { musicOn, musicOn, minimapShown }, new[] { game.bgmusic.activeSelf, game.bgmusic2.activeSelf, game.minimap.activeSelf });
        Assert.Equal((intensity, shadows), (game.mainlight.intensity, game.mainlight.shadows));
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void LevelStartResetsTheState(bool adsSupported)
    {
        Advertisement.isSupported = adsSupported;
        // Each value is set opposite to a fresh level, so the asserts prove that the load reset
        // it.
        Time.timeScale = 0;
        GUI_Controller.KilledAnimals = 5;
        GUI_Controller.missionSuccess = GUI_Controller.missionfailed = true;
        GUI_Controller.resume = false;
        Play(1);
        Assert.Equal((1f, 0, true, false, false), (Time.timeScale, GUI_Controller.KilledAnimals, GUI_Controller.resume, GUI_Controller.missionSuccess, GUI_Controller.missionfailed));
        Assert.Equal(adsSupported, Advertisement.initialized);
        // Assert.Same checks that GUI_Controller ends up with the very Weapon object the scene
        // gave CameraKick.
        Assert.Same(Find("Weapon"), Find("GameController").GetComponent<GUI_Controller>().weaponObj);
    }

    [Theory]
    [InlineData(1, 6, "EnemyA", 0)]
    [InlineData(10, 15, "EnemyB", 9)]
    [InlineData(11, 27, "EnemyA", 10)]
    [InlineData(12, 28, "EnemyB", 1)]
    public void LevelSetupSpawnsTheTargetAndPlacesThePlayer(int level, int target, string pack, int position)
    {
        Play(level);
        Assert.Equal(target, GameController.enemiesShouldDie);
        // A pack holds ten templates, so at most ten enemies spawn at once: level 11 owes 27 but
        // spawns 10.
        Assert.Equal(Math.Min(target, 10), Count(pack));
        // Templates are out of the scene, so Count("Enemy") sees only spawned copies; matching the
        // pack count shows that one pack was used.
        Assert.Equal(Count(pack), Count("Enemy"));
        Assert.Equal(Count(pack), Count("RadarBlip"));
        Assert.Equal(Find("Position" + position).transform.position, Find("Player").transform.position);
        // The spawn points still exist 4.8 seconds of game time after the load frame and are gone
        // by 5.1 seconds.
        Frames(48);
        Assert.Equal(11, Count("Position"));
        Frames(3);
        Assert.Equal(0, Count("Position"));
    }

    [Fact]
    public void WaveSpawnsOnlyTheEnemiesStillOwed()
    {
        Play(11);
        foreach (int expected in new[] { 20, 27, 27 })
        {
            // Level 11 owes 27 enemies: the first wave tops 10 up to 20, the second adds 7 to
            // reach 27, and the third adds none. Each wave resets the counter to 0.
            GameController.waveIndexCounter = 13;
            Engine.Frame();
            Assert.Equal((0, expected, expected), (GameController.waveIndexCounter, Count("Enemy"), Count("RadarBlip")));
        }
    }

    [Fact]
    public void HudShowsKillsAmmoAndHealthScaledToTheScreen()
    {
        Screen.width = 1920;
        Screen.height = 1080;
        Play(1);
        GUI_Controller.KilledAnimals = 2;
        GUI_Controller.magzenebullets = 12;
        GUI_Controller.totalbullets = 60;
        GUI_Controller.health = 80;
        Engine.Frame();
        // KILLS : 2 / 6 pairs the kills set above with level one's target of six.
        Assert.Equal(new[] { "counterbg", "KILLS : 2 / 6", "ammobg", "12 / 60", "healthbg", "80 / 100", "pausebtnstyle" }, Engine.drawn);
        Engine.Click(140, 260); // on the pause button only as the 1.5 by 1.35 scale places it
        Engine.Frame();
        Assert.False(GUI_Controller.resume);
    }

    [Fact]
    public void PauseStopsTheGameUntilResume()
    {
        Play(1);
        GameObject joystick = Find("Joystick");
        Bring("pause");
        // The constructor zeroed Advertisement.shown, so 1 means that pausing showed exactly one
        // ad.
        Assert.Equal((0f, false, 1), (Time.timeScale, joystick.activeSelf, Advertisement.shown));
        Assert.Equal(new[] { "pausebgtext", "resumestyle", "retrystyle", "homestyle" }, Engine.drawn);
        Engine.Click(270, 400);
        // Two frames: the first takes the resume click, and the next one's OnGUI draws the HUD
        // again.
        Frames(2);
        Assert.Equal((1f, true), (Time.timeScale, joystick.activeSelf));
        Assert.Contains("KILLS : 0 / 6", Engine.drawn);
    }

    [Theory]
    [InlineData("pause", 600, "GamePlay2")]
    [InlineData("pause", 895, "Menu")]
    [InlineData("success", 600, "GamePlay2")]
    [InlineData("success", 895, "Menu")]
    [InlineData("failed", 350, "GamePlay2")]
    [InlineData("failed", 865, "Menu")]
    public void RetryReloadsTheLevelAndHomeLoadsTheMenu(string screen, float x, string scene)
    {
        Play(1);
        GameObject controller = Find("GameController");
        Bring(screen);
        Engine.Click(x, 400);
        Engine.Frame();
        // In the click frame the scene is not yet replaced; home has already removed the six
        // blips, while retry leaves them.
        Assert.Equal(scene == "Menu" ? 0 : 6, Count("RadarBlip"));
        Engine.Frame();
        Assert.Equal(scene, Application.loadedLevelName);
        // The second frame loads the queued scene, so even on retry the old controller object is
        // gone, replaced by a new one.
        Assert.DoesNotContain(controller, Engine.scene);
        Assert.Equal(scene == "GamePlay2", Engine.drawn.Contains("KILLS : 0 / 6"));
    }

    [Theory]
    [InlineData(3, 3, 4)]
    [InlineData(3, 5, 5)]
    [InlineData(20, 20, 21)]
    public void SuccessComesASecondAfterTheTargetAndLeadsToTheNextLevel(int level, int unlocked, int unlockedAfter)
    {
        PlayerPrefs.SetInt("campaign2Completed", unlocked);
        Play(level);
        GUI_Controller.KilledAnimals = GameController.enemiesShouldDie;
        // 0.9 seconds of game time after the target is met, the success screen is still absent;
        // 2.9 seconds after, it is drawn with time stopped.
        Frames(9);
        Assert.DoesNotContain("completebgtext", Engine.drawn);
        Frames(20);
        // At level 20 nextstyle is filtered out, so the screen is expected without a next button.
        Assert.Equal(new[] { "completebgtext", "nextstyle", "retrystyle", "homestyle" }.Where(s => level < 20 || s != "nextstyle"), Engine.drawn);
        Assert.Equal((unlockedAfter, 1, 0f), (PlayerPrefs.GetInt("campaign2Completed"), Advertisement.shown, Time.timeScale));
        Engine.Click(375, 400);
        Frames(2);
        // At level 20 nothing moves on, so Math.Min keeps the expected currentLevel at 20.
        Assert.Equal(Math.Min(level + 1, 20), PlayerPrefs.GetInt("currentLevel"));
        Assert.Equal(level < 20, Engine.drawn.Contains("pausebtnstyle"));
    }

    [Fact]
    public void FailureHidesThePauseButtonAndShowsItsScreenWithOneAd()
    {
        Play(1);
        GUI_Controller.missionfailed = true;
        // One frame is enough for OnGUI to stop drawing the pause button.
        Engine.Frame();
        Assert.DoesNotContain("pausebtnstyle", Engine.drawn);
        Bring("failed");
        Assert.Equal(new[] { "failedbgtext", "retrystyle", "homestyle" }, Engine.drawn);
        Assert.Equal((1, false, 0f), (Advertisement.shown, Find("Joystick").activeSelf, Time.timeScale));
    }

    [Theory]
    [InlineData(1, "Campaign 1")]
    [InlineData(2, "Campaign 2")]
    [InlineData(3, "Campaign 3")]
    [InlineData(4, "Campaign 4")]
    public void MenuShowsTheGroupOfItsPage(int page, string group)
    {
        CurrentLevel.levelcount = page;
        Play(1, "Menu");
        // Only the group whose number matches levelcount stays active.
        Assert.Equal(new[] { group }, Engine.scene.Where(g => g.activeSelf && g.name.StartsWith("Campaign")).Select(g => g.name));
    }

    [Theory]
    [InlineData(1, 1)]
    [InlineData(2, 0)]
    public void LeftArrowShowsItsTexturesAndLowersThePage(int page, int soundfx)
    {
        CurrentLevel.levelcount = page;
        PlayerPrefs.SetInt("soundfx", soundfx);
        Play(1, "Menu");
        GameObject arrow = Find("LeftArrow");
        string Shown() => arrow.GetComponent<GUITexture>().texture.name;
        // On page 1 the arrow keeps lastTex through hover and exit, and the click leaves the page
        // at 1. On page 2, hover swaps to bghoverTex and the click lowers the page to 1.
        string normal = page == 1 ? "lastTex" : "bgnormalTex";
        Assert.Equal(normal, Shown());
        arrow.SendMessage("OnMouseEnter");
        Engine.Frame();
        Assert.Equal(page == 1 ? "lastTex" : "bghoverTex", Shown());
        arrow.SendMessage("OnMouseExit");
        Assert.Equal(normal, Shown());
        arrow.SendMessage("OnMouseDown");
        Engine.Frame();
        // The number of clips played equals soundfx: one sound per click when it is 1, none when
        // it is 0.
        Assert.Equal((soundfx, 1, "lastTex"), (arrow.GetComponent<AudioSource>().played.Count, CurrentLevel.levelcount, Shown()));
    }
}
