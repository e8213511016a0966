// The engine's stand-in (not Unity): time, input, saved settings, logging, sound, sprites,
// animators, cameras, inspector attributes, resources, scenes and UI buttons, as the game's
// scripts use them. Nothing is drawn or heard: what a player would see or hear is kept for the host.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = 0.02f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode { Space, C, Z, UpArrow, RightArrow, LeftArrow }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

        // stand-in: the key goes down; GetKeyDown is true during the next frame only.
        public static void Press(KeyCode key)
        {
            held.Add(key);
            down.Add(key);
        }

        // stand-in: the key comes up; GetKeyUp is true during the next frame only.
        public static void Release(KeyCode key)
        {
            held.Remove(key);
            up.Add(key);
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        internal static void Clear()
        {
            held.Clear();
            EndFrame();
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static bool HasKey(string key) { return ints.ContainsKey(key); }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Application
    {
        // No player settings here: the stand-in reports no identifier.
        public static string identifier { get { return ""; } }
        public static int targetFrameRate { get; set; }

        // stand-in: the last URL the game asked to open.
        public static string lastOpenedURL { get; private set; }

        public static void OpenURL(string url) { lastOpenedURL = url; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public class AudioClip : Object
    {
    }

    public static class AudioListener
    {
        public static bool pause { get; set; }
    }

    public class AudioSource : Behaviour
    {
        private float level = 1;

        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }
        public float volume { get { return level; } set { level = Mathf.Clamp(value, 0, 1); } }

        // stand-in: the last clip given to PlayOneShot.
        public AudioClip lastOneShot { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color { get; set; }
    }

    public class Animator : Behaviour
    {
        // stand-in: the last state name given to Play.
        public string lastPlayed { get; private set; }

        public void Play(string stateName) { lastPlayed = stateName; }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject go = Host.objects.Find(g => !g.destroyed && g.activeInHierarchy && g.tag == "MainCamera" && g.GetComponent<Camera>() != null);
                return go == null ? null : go.GetComponent<Camera>();
            }
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        // A prefab is Resources/<path>.txt beside the assemblies: its tag, then a component type a line.
        public static Object Load(string path)
        {
            if (prefabs.TryGetValue(path, out GameObject cached)) return cached;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (!File.Exists(file)) return null;
            string[] lines = File.ReadAllLines(file);
            GameObject prefab = new GameObject(Path.GetFileName(path)) { tag = lines[0].Trim() };
            Host.Prefab(prefab);
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Trim() != "") prefab.AddComponent(FindType(lines[i].Trim()));
            }
            prefabs[path] = prefab;
            return prefab;
        }

        static Type FindType(string name)
        {
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(name);
                if (type != null) return type;
            }
            throw new TypeLoadException("No component type " + name);
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;
        internal static string pending;

        // stand-in: the build settings' scene names in order, filled by the host.
        public static List<string> scenesInBuild { get; } = new List<string>();

        // Raised once a scene is loaded: the host builds that scene's objects here.
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(int sceneBuildIndex) { LoadScene(scenesInBuild[sceneBuildIndex]); }

        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
            if (!Host.inFrame) LoadPending();
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string name = pending;
            pending = null;
            foreach (GameObject go in Host.objects.ToArray()) Host.Kill(go);
            active = new Scene { name = name, buildIndex = scenesInBuild.IndexOf(name) };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}
