// Stand-in for the Unity engine: animation, sound, rendering, input, saved settings, time, scenes,
// the application and the log, each keeping what the scripts set. Not the engine; see README.md.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>
        /// Only records the values set, keyed by name; Unity's Animator exposes its parameters as
        /// an array and plays animation states from them.
        /// </summary>
        public readonly SortedDictionary<string, object> parameters = new SortedDictionary<string, object>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool ignoreListenerVolume;
        public bool isPlaying;
        // Names of the clips asked for, in order.
        public readonly List<string> played = new List<string>();
        public void Play() => isPlaying = true;
        /// <summary>
        /// volumeScale is ignored and neither call makes a sound; isPlaying never turns back to
        /// false, where Unity clears it when the clip ends.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) => played.Add(clip.name);
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Renderer : Behaviour
    {
    }

    public class MeshRenderer : Renderer
    {
        public Material material;
    }

    // Knows the properties of its shader, given by name, and keeps the colours set.
    public class Material : Object
    {
        private readonly string[] properties;
        public readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material(params string[] properties) => this.properties = properties;
        public bool HasProperty(string name) => properties.Contains(name);
        public void SetColor(string name, Color value) => colors[name] = value;
    }

    public class Sprite : Object
    {
    }

    public enum KeyCode
    {
        LeftArrow,
        RightArrow,
        UpArrow,
        Escape
    }

    // The host presses and releases keys; down and up last one frame.
    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        public static void Press(KeyCode key)
        {
            if (held.Add(key))
                down.Add(key);
        }

        public static void Release(KeyCode key)
        {
            if (held.Remove(key))
                up.Add(key);
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }
    }

    // Kept as key=value lines in PlayerPrefs.txt in the working directory, written on each change.
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";

        public static int GetInt(string key, int defaultValue = 0) =>
            Read().TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            var all = Read();
            all[key] = value;
            File.WriteAllLines(FileName, all.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll() => File.WriteAllText(FileName, "");

        private static Dictionary<string, int> Read()
        {
            var all = new Dictionary<string, int>();
            if (File.Exists(FileName))
                foreach (var line in File.ReadAllLines(FileName))
                {
                    var pair = line.Split('=');
                    if (pair.Length == 2 && int.TryParse(pair[1], out var value))
                        all[pair[0].Trim()] = value;
                }
            return all;
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public static class Application
    {
        /// <summary>
        /// Only sets the flag the host loop checks; Unity closes a built player.
        /// </summary>
        public static void Quit() => Engine.quitting = true;
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public class SerializeField : Attribute
    {
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // Takes effect at the end of the frame.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
