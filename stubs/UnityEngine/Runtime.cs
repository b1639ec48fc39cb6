// Stand-in for Unity's runtime services (Time, Screen, Input, Application, Debug, PlayerPrefs,
// WaitForSeconds, GUI): the members that the game's scripts call, backed by StandIn.Host.
// Not Unity's code.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 800;
        public static int sleepTimeout { get; set; }

        /// <summary>
        /// fullscreen is ignored and only the stored size changes, where Unity also switches the
        /// display mode.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => Host.keysUp.Contains(key);
    }

    public static class Application
    {
        public static string loadedLevelName => Host.scene;

        public static void LoadLevel(string name)
        {
            if (Host.Scenes.ContainsKey(name))
                Host.pendingScene = name;
            else
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
        }

        /// <summary>
        /// Writes the address to the host's output instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) => Host.Out.WriteLine("Application.OpenURL: " + url);

        public static void Quit()
        {
            Host.Out.WriteLine("Application.Quit");
            Host.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Out.WriteLine(message);
        public static void LogError(object message) => Host.Out.WriteLine("Error: " + message);
    }

    /// <summary>Int, float and string values; kept in Host.PrefsFile when the host names one.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        static void Set(string key, object value)
        {
            values[key] = value;
            if (Host.PrefsFile == null) return;
            File.WriteAllLines(Host.PrefsFile, values.Select(p => p.Value switch
            {
                int i => "i\t" + p.Key + "\t" + i.ToString(CultureInfo.InvariantCulture),
                float f => "f\t" + p.Key + "\t" + f.ToString("R", CultureInfo.InvariantCulture),
                _ => "s\t" + p.Key + "\t" + p.Value,
            }));
        }

        /// <summary>Host: forget every value, then read the prefs file if there is one.</summary>
        internal static void Load()
        {
            values.Clear();
            if (Host.PrefsFile == null || !File.Exists(Host.PrefsFile)) return;
            foreach (var parts in File.ReadAllLines(Host.PrefsFile).Select(l => l.Split('\t', 3)).Where(p => p.Length == 3))
                values[parts[1]] = parts[0] == "i" ? int.Parse(parts[2], CultureInfo.InvariantCulture)
                    : parts[0] == "f" ? float.Parse(parts[2], CultureInfo.InvariantCulture) : (object)parts[2];
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class Coroutine { }

    /// <summary>A blank with a size.</summary>
    public class Texture : Object
    {
        public int width { get; }
        public int height { get; }
        public Texture(int width, int height) { this.width = width; this.height = height; }
    }

    public class GUIStyle
    {
        public string name { get; set; } = "";
    }

    /// <summary>Records what each frame draws; a button is pressed by a host tap inside it.</summary>
    public static class GUI
    {
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        /// <summary>
        /// Nothing is drawn: only the text is recorded, and position and style are ignored.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => Host.Drawn.Add("label \"" + text + "\"");
        /// <summary>
        /// Records the texture's name and rectangle instead of drawing it.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image) => Host.Drawn.Add("texture " + image?.name + " " + position);

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Host.Drawn.Add("button " + style?.name + " " + position);
            if (Host.tap == null || !position.Contains(matrix.Unmap(Host.tap.Value))) return false;
            Host.tap = null;
            return true;
        }
    }
}
