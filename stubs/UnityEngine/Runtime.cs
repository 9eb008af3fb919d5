// Stand-in for the Unity engine's runtime services (UnityEngine, UnityEngine.SocialPlatforms): time,
// log, saved preferences, application, input and the platform's leaderboard service.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    /// <summary>Kept in a JSON file: PLAYERPREFS_PATH, by default playerprefs.json in the working folder.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        static Store store;

        static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.json";

        static Store Data => store ??= File.Exists(Path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(Path), options) : new Store();

        static void Write() => File.WriteAllText(Path, JsonSerializer.Serialize(Data, options));

        static T Get<T>(Dictionary<string, T> values, string key, T defaultValue) => values.TryGetValue(key, out T v) ? v : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) => Get(Data.ints, key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(Data.floats, key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(Data.strings, key, defaultValue);
        /// <summary>
        /// Each set writes the whole file at once. Unity keeps changes in memory until
        /// PlayerPrefs.Save or quitting.
        /// </summary>
        public static void SetInt(string key, int value) { Data.ints[key] = value; Write(); }
        public static void SetFloat(string key, float value) { Data.floats[key] = value; Write(); }
        public static void SetString(string key, string value) { Data.strings[key] = value; Write(); }
        /// <summary>
        /// Ints, floats and strings sit in separate dictionaries, so one key can hold a value of
        /// each type at once. In Unity a key holds one value, and setting another type replaces it.
        /// </summary>
        public static bool HasKey(string key) => Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key);
        /// <summary>
        /// DeleteAll writes the empty store to the file at once. Unity writes it only on Save or
        /// quit.
        /// </summary>
        public static void DeleteAll() { store = new Store(); Write(); }
    }

    public static class Application
    {
        /// <summary>APP_IDENTIFIER, by default com.example.game.</summary>
        public static string identifier => Environment.GetEnvironmentVariable("APP_IDENTIFIER") ?? "com.example.game";

        /// <summary>The host has no browser: the address is printed.</summary>
        public static void OpenURL(string url) => Console.WriteLine("[browser] " + url);
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Escape }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    /// <summary>Set by the host before a frame; the frame clears the touches and presses.</summary>
    public static class Input
    {
        public static Touch[] touches { get; set; } = new Touch[0];
        public static Vector3 mousePosition { get; set; }
        public static readonly HashSet<int> mouseButtonsDown = new HashSet<int>();
        public static bool GetMouseButtonDown(int button) => mouseButtonsDown.Contains(button);
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        internal static void Clear()
        {
            touches = new Touch[0];
            mouseButtonsDown.Clear();
            keysDown.Clear();
        }
    }

    /// <summary>The platform's leaderboard service; the host puts players and scores in.</summary>
    public static class Social
    {
        class Profile : IUserProfile
        {
            public string id { get; set; }
            public string userName { get; set; }
        }

        class Score : IScore
        {
            public string userID { get; set; }
            public long value { get; set; }
            public string formattedValue => value.ToString();
        }

        static readonly Dictionary<string, IUserProfile> users = new Dictionary<string, IUserProfile>();
        static readonly List<(string board, IScore score)> scores = new List<(string, IScore)>();

        public static void AddUser(string id, string userName) => users[id] = new Profile { id = id, userName = userName };
        public static void AddScore(string leaderboardID, string userID, long value) => scores.Add((leaderboardID, new Score { userID = userID, value = value }));

        internal static void Reset()
        {
            users.Clear();
            scores.Clear();
        }

        public static void LoadScores(string leaderboardID, Action<IScore[]> callback) =>
            callback(scores.Where(s => s.board == leaderboardID).Select(s => s.score).OrderByDescending(s => s.value).ToArray());

        /// <summary>Only the profiles the service knows come back.</summary>
        public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) =>
            callback(userIDs.Where(users.ContainsKey).Select(id => users[id]).ToArray());
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string id { get; }
        string userName { get; }
    }

    public interface IScore
    {
        string userID { get; }
        long value { get; }
        string formattedValue { get; }
    }

    public interface ILeaderboard
    {
        IScore[] scores { get; }
    }
}
