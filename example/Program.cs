// Does Unity's part: builds the scenes "GamePlay2" and "Menu" from the game's scripts, with their
// fields set as the scenes set them, and plays a level through to the menu, printing each screen.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    public static void Build(string name)
    {
        // The menu gets only the left arrow and its four campaign groups; the return keeps the
        // gameplay objects out of it.
        if (name == "Menu")
        {
            var arrow = new GameObject("LeftArrow");
            arrow.AddComponent<GUITexture>();
            arrow.AddComponent<AudioSource>();
            // Placeholders fills only public style, clip and texture fields, so the campaign
            // GameObjects are set by hand after it.
            var left = Placeholders(arrow.AddComponent<leftLevelChange>());
            left.compaign1Levels = new GameObject("Campaign 1");
            left.compaign2Levels = new GameObject("Campaign 2");
            left.compaign3Levels = new GameObject("Campaign 3");
            left.compaign4Levels = new GameObject("Campaign 4");
            return;
        }
        // The MainCamera tag is what lets Camera.main find this camera.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraKick>().weaponObj = new GameObject("Weapon");
        // The controller comes before the radar, so the enemies it spawns exist when the radar starts.
        var controller = new GameObject("GameController");
        var game = controller.AddComponent<GameController>();
        var gui = Placeholders(controller.AddComponent<GUI_Controller>());
        game.player = new GameObject("Player");
        game.minimap = new GameObject("Minimap");
        game.mainlight = new GameObject("Main Light").AddComponent<Light>();
        game.bgmusic = new GameObject("bgmusic");
        game.bgmusic2 = new GameObject("bgmusic2");
        // Eleven spawn points, Position0 to Position10, spaced 10 apart on x; for example, i = 3
        // gives (30, 0, 0).
        game.playerPosition = Enumerable.Range(0, 11).Select(i => new GameObject("Position" + i) { transform = { position = new Vector3(i * 10, 0, 0) } }).ToArray();
        game.enemyPackToInstantiate01 = Pack("EnemyA");
        game.enemyPackToInstantiate02 = Pack("EnemyB");
        gui.joystick = new GameObject("Joystick");
        game.playerRadarScript = gui.playerRadarScript = new GameObject("Radar");
        // With the blip template out of the scene, only the radar's copies count as RadarBlip
        // objects.
        game.playerRadarScript.AddComponent<Radar>().radarPrefab = Prefab(new GameObject("RadarBlip"));
    }

    /// <summary>
    /// Ten enemy templates named with 1 to 10 and tagged Enemy; Pack("EnemyA") starts with EnemyA1
    /// at (1, 0, 5). Out of the scene, tag searches miss them until they are copied.
    /// </summary>
    static GameObject[] Pack(string name)
    {
        return Enumerable.Range(1, 10).Select(i => Prefab(new GameObject(name + i) { tag = "Enemy", transform = { position = new Vector3(i, 0, 5) } })).ToArray();
    }

    /// <summary>
    /// The GameObject constructor adds every object to the scene; removing it keeps a template out
    /// of frame passes and searches, while Instantiate can still copy it.
    /// </summary>
    static GameObject Prefab(GameObject asset)
    {
        Engine.scene.Remove(asset);
        return asset;
    }

    // Textures, sounds and styles are blank placeholders named after their field.
    static T Placeholders<T>(T script)
    {
        // GetFields with no flags sees only public fields, so non-public ones stay null.
        foreach (FieldInfo field in typeof(T).GetFields())
        {
            if (field.FieldType == typeof(GUIStyle)) field.SetValue(script, new GUIStyle { name = field.Name });
            else if (field.FieldType == typeof(AudioClip)) field.SetValue(script, new AudioClip { name = field.Name });
            else if (typeof(Texture).IsAssignableFrom(field.FieldType)) field.SetValue(script, new Texture2D { name = field.Name });
        }
        return script;
    }
}

public static class Program
{
    static void Main(string[] args)
    {
        // int.Parse throws on an argument that is not a number.
        int level = args.Length > 0 ? int.Parse(args[0]) : 1;
        PlayerPrefs.SetInt("currentLevel", level);
        PlayerPrefs.SetInt("campaign2Completed", level);
        Engine.levels = new[] { "Menu", "GamePlay2" };
        Engine.builder = Scenes.Build;
        // LoadLevel only queues the scene; the first Frame inside Show builds it.
        Application.LoadLevel("GamePlay2");
        Show("Level " + level, 1);
        // Stands in for the enemies' own scripts, which count the kills and are not part of this project.
        GUI_Controller.KilledAnimals = GameController.enemiesShouldDie;
        // Twelve frames of 0.1 seconds, enough for the screen due after the last kill to appear.
        Show("All killed, a second later", 12);
        // A click is taken by the first GUI.Button of the next frame whose rectangle contains it.
        Engine.Click(375, 400);
        Show("Next", 2);
        Engine.Click(50, 150);
        Show("Pause", 1);
        Engine.Click(895, 400);
        // The first frame's OnGUI takes the home click and queues the menu; the second frame
        // builds it.
        Engine.Frame();
        Engine.Frame();
        GameObject arrow = Engine.scene.First(g => g.name == "LeftArrow");
        ShowMenu(arrow);
        arrow.SendMessage("OnMouseDown");
        Engine.Frame();
        ShowMenu(arrow);
    }

    static void Show(string step, int frames)
    {
        for (int i = 0; i < frames; i++) Engine.Frame();
        Console.WriteLine(step + ": " + string.Join(" | ", Engine.drawn));
    }

    static void ShowMenu(GameObject arrow)
    {
        // Only active objects count, so the list names the groups the menu shows.
        string shown = string.Join(", ", Engine.scene.Where(g => g.activeSelf && g.name.StartsWith("Campaign")).Select(g => g.name));
        Console.WriteLine(Application.loadedLevelName + " page " + CurrentLevel.levelcount + ": " + shown + " | left arrow " + arrow.GetComponent<GUITexture>().texture.name);
    }
}
