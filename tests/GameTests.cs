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

    [Theory]
    [InlineData(1, 6, "EnemyA", 0)]
    [InlineData(10, 15, "EnemyB", 9)]
    [InlineData(11, 27, "EnemyA", 10)]
    [InlineData(12, 28, "EnemyB", 1)]
    public void LevelSetupSpawnsTheTargetAndPlacesThePlayer(int level, int target, string pack, int position)
    {
        Play(level);
        Assert.Equal(target, GameController.enemiesShouldDie);
        Assert.Equal(Math.Min(target, 10), Count(pack));
        Assert.Equal(Count(pack), Count("Enemy"));
        Assert.Equal(Count(pack), Count("RadarBlip"));
        Assert.Equal(Find("Position" + position).transform.position, Find("Player").transform.position);
        Frames(48);
        Assert.Equal(11, Count("Position"));
        Frames(3);
        Assert.Equal(0, Count("Position"));
    }
}
