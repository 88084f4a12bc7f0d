// Plain stand-in for the Unity engine (not Unity's code), written from the calls the game scripts
// make. Debug log, PlayerPrefs (in memory; the host may load and save them), SystemInfo and Screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Host.Log.Add(message is null ? "Null" : message.ToString());
    }

    // Kept in memory; Host.LoadPrefs and Host.SavePrefs read and write them. A key holds one value
    // of one type. A missing key (or one of another type) reads as 0, 0f or "".
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0f;
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value ?? "";
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();
    }

    public static class SystemInfo
    {
        public static string deviceName => Environment.MachineName;
    }

    // Set by the host; Host.Reset puts back 1920x1080.
    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }
}
