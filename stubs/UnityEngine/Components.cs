// Stand-in for the Unity engine: Camera, Screen, Input, rendering, animation, particles and audio
// components, PlayerPrefs, Resources and Application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        float Scale => 2 * orthographicSize / Screen.height;
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * Scale, c.y + (p.y - Screen.height / 2f) * Scale, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var c = transform.position;
            return new Vector3((w.x - c.x) / Scale + Screen.width / 2f, (w.y - c.y) / Scale + Screen.height / 2f, w.z - c.z);
        }
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
    }

    public static class Input
    {
        /// <summary>Set by the example: the finger (or mouse button 0) is held down.</summary>
        public static bool mouseHeld;
        public static Vector3 mousePosition { get; set; }
        public static bool multiTouchEnabled { get; set; }
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    /// <summary>Parameters are kept; a clip of clipLength seconds, started when the object is
    /// enabled, ends by calling its event method clipEvent on the object's scripts.</summary>
    public class Animator : Behaviour
    {
        public float clipLength;
        public string clipEvent;
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        float played;

        void OnEnable() => played = 0;
        void Update()
        {
            if (clipLength <= 0 || played >= clipLength) return;
            played += Time.deltaTime;
            if (played >= clipLength && clipEvent != null) gameObject.SendMessage(clipEvent);
        }
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v;
    }

    /// <summary>Alive for its duration after its object is enabled.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1;
        float startTime;

        void OnEnable() => startTime = Time.time;
        public bool IsAlive(bool withChildren)
            => Time.time - startTime < duration
               || withChildren && GetComponentsInChildren<ParticleSystem>().Any(p => p != this && p.IsAlive(true));
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>No sound device here: playing only sets the flag.</summary>
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform => OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
            : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
        public static string identifier { get; set; } = "";
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    /// <summary>Kept in a file beside the program, so values last from one run to the next.</summary>
    public static class PlayerPrefs
    {
        static readonly string file = System.IO.Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        static string Get(string key) => Values.TryGetValue(key, out var v) ? v : null;
        static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
        }

        public static int GetInt(string key) => Get(key) is string v && v.StartsWith("i") ? int.Parse(v.Substring(1)) : 0;
        public static float GetFloat(string key)
            => Get(key) is string v && v.StartsWith("f") ? float.Parse(v.Substring(1), System.Globalization.CultureInfo.InvariantCulture) : 0;
        public static void SetInt(string key, int value) => Set(key, "i" + value);
        public static void SetFloat(string key, float value) => Set(key, "f" + value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        public static void DeleteAll()
        {
            values = new Dictionary<string, string>();
            File.Delete(file);
        }
    }

    public static class Resources
    {
        /// <summary>Reads Resources/name.json beside the program into a new T.</summary>
        public static T Load<T>(string name) where T : Object
        {
            var path = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", name + ".json");
            return File.Exists(path) ? JsonSerializer.Deserialize<T>(File.ReadAllText(path), new JsonSerializerOptions { IncludeFields = true }) : null;
        }
    }
}
