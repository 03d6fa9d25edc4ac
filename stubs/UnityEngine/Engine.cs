// Stand-in for Unity (UnityEngine): rendering, camera, animator, sound, input, resources, prefs, application, log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Material
    {
        public Color color = Color.white;
        public int renderQueue = 2000;
    }

    public class Renderer : Component
    {
        private Material instance;
        public bool enabled = true;
        public Material material { get { return instance ?? (instance = new Material()); } set { instance = value; } }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    /// <summary>Editor drawing: nothing is drawn here.</summary>
    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject go = Host.ActiveObjects().FirstOrDefault(o => o.tag == "MainCamera" && o.GetComponent<Camera>() != null);
                return go != null ? go.GetComponent<Camera>() : null;
            }
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) { return state == name; }
    }

    /// <summary>The host gives the start state (Play) and the controller's transitions (AddTransition).</summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly HashSet<string> triggers = new HashSet<string>();
        private readonly List<string[]> transitions = new List<string[]>();
        private string state = "";

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool value; return bools.TryGetValue(name, out value) && value; }
        public void SetTrigger(string name) { triggers.Add(name); }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }
        public void Play(string stateName) { state = stateName; }

        public void AddTransition(string from, string trigger, string to) { transitions.Add(new[] { from, trigger, to }); }

        /// <summary>A set trigger moves the state when the frame's animators run.</summary>
        internal void Step()
        {
            string[] taken = transitions.FirstOrDefault(t => t[0] == state && triggers.Contains(t[1]));
            if (taken != null) state = taken[2];
            triggers.Clear();
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public readonly List<string> played = new List<string>();

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null)
            {
                Debug.LogWarning("PlayOneShot was called with a null AudioClip");
                return;
            }
            played.Add(clip.name);
            Debug.Log("Sound: " + clip.name);
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public enum KeyCode { None = 0, Escape = 27 }

    /// <summary>The host holds buttons (SetButton) and presses keys for the next frame (PressKey).</summary>
    public static class Input
    {
        private static readonly HashSet<string> held = new HashSet<string>();
        private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }

        public static void SetButton(string buttonName, bool down) { if (down) held.Add(buttonName); else held.Remove(buttonName); }
        public static void PressKey(KeyCode key) { pressed.Add(key); }

        internal static void EndFrame() { pressed.Clear(); }
        internal static void Reset() { held.Clear(); pressed.Clear(); }
    }

    /// <summary>What the host registered under a path (Add), else null.</summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            Object asset;
            return assets.TryGetValue(path, out asset) ? asset as T : null;
        }

        public static void Add(string path, Object asset)
        {
            assets[path] = asset;
            if (asset is GameObject) Host.roots.Remove((GameObject)asset);
        }
    }

    /// <summary>Kept in memory.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static void SetString(string key, string value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { string v; return values.TryGetValue(key, out v) ? v : defaultValue; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void Save() { }
    }

    public static class Application
    {
        private static readonly byte[] blankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAQAAAC1HAwCAAAAC0lEQVR42mNkYAAAAAYAAjCB0C8AAAAASUVORK5CYII=");
        public static readonly List<string> openedURLs = new List<string>();
        public static bool quitRequested;

        public static string loadedLevelName { get; private set; } = "";

        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "unity-persistent-data")).FullName; }
        }

        /// <summary>Drops the scene's objects, except those kept with DontDestroyOnLoad, and builds the level.</summary>
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Debug.Log("Level loaded: " + name);
            Host.LoadLevel(name);
        }

        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
            Debug.Log("Open URL: " + url);
        }

        public static void Quit()
        {
            quitRequested = true;
            Debug.Log("Application quit");
        }

        /// <summary>Writes a blank placeholder image at the end of the frame, as Unity does: nothing is rendered here.</summary>
        public static void CaptureScreenshot(string filename)
        {
            Host.AtEndOfFrame(() => File.WriteAllBytes(Path.Combine(persistentDataPath, filename), blankPng));
            Debug.Log("Screenshot: " + filename);
        }

        internal static void Reset()
        {
            loadedLevelName = "";
            openedURLs.Clear();
            quitRequested = false;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }
}
