// Stand-in for Unity's static services: Time, Input (set by the host for a frame), Random,
// Application, Debug (to the console), PlayerPrefs (in memory for the run), Resources (files
// under Resources/ in the output folder) and Unity Analytics (events printed on one line).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)Engine.now;
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        private static bool clicked;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyUp(KeyCode key) => released.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && clicked;

        /// <summary>Host: the key goes down and stays held until Release.</summary>
        public static void Press(KeyCode key) => held.Add(key);

        /// <summary>Host: the key comes up; GetKeyUp is true for the next frame.</summary>
        public static void Release(KeyCode key)
        {
            held.Remove(key);
            released.Add(key);
        }

        /// <summary>Host: a left click in the next frame.</summary>
        public static void Click() => clicked = true;

        internal static void EndFrame()
        {
            released.Clear();
            clicked = false;
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>max is exclusive.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public enum SystemLanguage { Chinese, English, French, German, Italian, Japanese, Russian, Spanish, Ukrainian, Unknown }

    public static class Application
    {
        /// <summary>From the process's UI culture, so LANG=ru_RU.UTF-8 gives Russian.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                while (!culture.Parent.Equals(CultureInfo.InvariantCulture))
                {
                    culture = culture.Parent;
                }
                return Enum.TryParse(culture.EnglishName, out SystemLanguage language) ? language : SystemLanguage.Unknown;
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message ?? "Null");
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) ? (int)v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();
        public static void Save() { }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        /// <summary>Resources/NAME.xml as a TextAsset, or a Resources/NAME.prefab placeholder as an empty prefab.</summary>
        public static Object Load(string path)
        {
            if (!cache.TryGetValue(path, out Object asset))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
                if (File.Exists(file + ".xml"))
                {
                    asset = new TextAsset(File.ReadAllText(file + ".xml")) { name = path };
                }
                else if (File.Exists(file + ".prefab"))
                {
                    asset = Engine.Prefab(path);
                }
                cache[path] = asset;
            }
            return asset;
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Debug.Log("Analytics " + customEventName + ": " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
            return AnalyticsResult.Ok;
        }
    }
}
