/*
 * Stand-in for the game engine's static services (the engine itself cannot be had here): scene
 * loading only records the name, the log writes to the console, saved preferences live in memory,
 * and Social stands in for the phone's game service, logging and recording what it is given.
 */
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get; private set; }

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Debug.Log("Loading level " + name);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            System.Console.WriteLine("Warning: " + message);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        // Loads path + ".txt" from beside the program.
        public static T Load<T>(string path) where T : TextAsset, new()
        {
            string file = Path.Combine(System.AppContext.BaseDirectory, path + ".txt");
            return File.Exists(file) ? new T { name = path, text = File.ReadAllText(file) } : null;
        }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public static bool HasKey(string key) { return floats.ContainsKey(key); }
        public static float GetFloat(string key) { return floats.GetValueOrDefault(key); }
        public static void SetFloat(string key, float value) { floats[key] = value; }
        public static void DeleteAll() { floats.Clear(); }
    }

    public static class SystemInfo
    {
        // Set by the host.
        public static string deviceModel = "PC";
    }

    public static class Social
    {
        // One line a call, such as "ReportScore 61500 BestTimeLevel01".
        public static readonly List<string> Calls = new List<string>();

        // Every report is accepted at once.
        public static void ReportScore(long score, string board, System.Action<bool> callback)
        {
            Record("ReportScore " + score + " " + board);
            callback(true);
        }

        public static void ShowLeaderboardUI() { Record("ShowLeaderboardUI"); }
        public static void ShowAchievementsUI() { Record("ShowAchievementsUI"); }

        private static void Record(string call)
        {
            Calls.Add(call);
            Debug.Log("Social: " + call);
        }
    }
}
