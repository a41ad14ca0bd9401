// Stand-in for the Unity engine: only the members that the game's scripts call, and in Engine the
// host's part (scene loading, clicks, frames), so the scripts run without Unity. Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> scene = new List<GameObject>();
        public static List<string> drawn = new List<string>(); // label texts, texture and style names of this frame
        public static string[] levels = { }; // scene names in build order
        public static Action<string> builder; // makes the objects of a scene by its name
        public static float deltaTime = 0.1f;
        internal static string pending;
        internal static Vector3? click;
        static List<(float due, Action run)> timers = new List<(float, Action)>();

        public static void Click(float x, float y)
        {
            click = new Vector3(x, y, 0);
        }

        public static void Frame()
        {
            if (pending != null)
            {
                Application.loadedLevelName = pending;
                pending = null;
                scene.Clear();
                timers.Clear();
                builder(Application.loadedLevelName);
            }
            Time.frameCount++;
            Time.time += deltaTime * Time.timeScale;
            drawn.Clear();
            Each(c => !c.awoken && (c.awoken = true), "Awake");
            Each(c => !c.started && (c.started = true), "Start");
            Each(c => true, "Update");
            foreach (var timer in timers.Where(t => t.due <= Time.time).ToList())
            {
                timers.Remove(timer);
                timer.run();
            }
            // OnGUI runs once per frame here, after the timers; Unity calls it several times a
            // frame, once per GUI event.
            Each(c => true, "OnGUI");
            click = null;
        }

        static void Each(Func<Component, bool> when, string method)
        {
            foreach (var c in scene.Where(g => g.activeSelf).SelectMany(g => g.components).ToList())
                if (when(c)) Call(c, method);
        }

        internal static void Call(Component c, string method)
        {
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
        }

        internal static void After(float seconds, Action run)
        {
            timers.Add((Time.time + seconds, run));
        }
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Only a GameObject can be copied here, while Unity also accepts a component. The copy's
        /// Awake waits for a later pass of Frame, whereas Unity runs it inside Instantiate.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var source = original as GameObject;
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.transform.position = source.transform.position;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)c.MemberwiseClone();
                clone.awoken = clone.started = false;
                copy.Attach(clone);
            }
            return copy as T;
        }

        /// <summary>
        /// Removal is immediate here and only GameObjects are handled; Unity destroys after the
        /// current Update loop and also destroys a component passed in.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.scene.Remove(obj as GameObject);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        // As in Unity, a new object is in the scene; a host removes it again to keep it as a prefab.
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T());
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity also calls OnEnable or OnDisable.
            activeSelf = value;
        }

        public void SendMessage(string method)
        {
            foreach (var c in components.ToList()) Engine.Call(c, method);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag gives an empty array here, where Unity throws.
            return Engine.scene.Where(g => g.activeSelf && g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, started;
        public Transform transform => gameObject.transform;
        public GUITexture guiTexture => GetComponent<GUITexture>();
        public AudioSource audio => GetComponent<AudioSource>();

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            // Timers keep resuming the routine after its object is destroyed or deactivated, until
            // the next scene load, whereas Unity stops such coroutines.
            if (routine.MoveNext())
                Engine.After((routine.Current as WaitForSeconds)?.seconds ?? 0, () => StartCoroutine(routine));
        }

        public void Invoke(string method, float time)
        {
            Engine.After(time, () => Engine.Call(this, method));
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public enum LightShadows { None, Hard, Soft }

    public class Light : Component
    {
        public float intensity;
        public LightShadows shadows;
    }

    public class GUITexture : Component
    {
        public Texture texture;
    }

    public class AudioSource : Component
    {
        public List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            // Nothing is played and volumeScale is ignored; the clip is only recorded.
            played.Add(clip);
        }
    }

    public class AudioClip : Object { }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class GUIStyle
    {
        public string name;
    }

    public struct Vector3
    {
        public float x, y, z;
        public static Vector3 zero => new Vector3();

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    // Keeps only translation and scale; the scripts never rotate their GUI.
    public struct Matrix4x4
    {
        internal Vector3 position, scale;

        public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale)
        {
            return new Matrix4x4 { position = position, scale = scale };
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));

        public static void DrawTexture(Rect position, Texture image)
        {
            Engine.drawn.Add(image.name);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Engine.drawn.Add(text);
        }

        // True when the host's click of this frame falls inside the button, as the matrix places it.
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Engine.drawn.Add(style.name);
            if (Engine.click == null) return false;
            float x = (Engine.click.Value.x - matrix.position.x) / matrix.scale.x;
            float y = (Engine.click.Value.y - matrix.position.y) / matrix.scale.y;
            if (x < position.x || y < position.y || x >= position.x + position.width || y >= position.y + position.height) return false;
            Engine.click = null;
            return true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are settable here, unlike Unity's read-only Screen.width and Screen.height.
        /// </summary>
        public static int width = 1280, height = 800, sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }
    }

    public static class Time
    {
        public static float timeScale = 1, time; // time is scaled, as in Unity
        public static int frameCount;
    }

    public static class Application
    {
        public static string loadedLevelName;
        public static int loadedLevel => Array.IndexOf(Engine.levels, loadedLevelName);

        // As in Unity, the scene is replaced between frames, at the start of the next one.
        public static void LoadLevel(string name)
        {
            Engine.pending = name;
        }

        public static void LoadLevel(int index)
        {
            LoadLevel(Engine.levels[index]);
        }
    }

    public enum AndroidActivityIndicatorStyle { Large }

    // The device's loading spinner: there is no device here, so it shows nothing.
    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }

        public static void StartActivityIndicator() { }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
