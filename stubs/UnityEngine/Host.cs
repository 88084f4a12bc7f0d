// Host side of the Unity engine stand-in (not part of Unity, not Unity's code): what the example
// host and the tests use to register scenes, run frames, feed input and read what the game shows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        // Lines printed by the game (print, Debug.Log, Application.OpenURL), in order.
        public static List<string> Log { get; } = new List<string>();

        // GUI labels and button texts of the last OnGUI pass.
        public static List<string> Labels { get; } = new List<string>();

        // Frames run so far.
        public static int Frame => Loop.frame;

        // Name of the scene loaded last.
        public static string Scene => Loop.activeScene;

        // Every live GameObject in creation order.
        public static IEnumerable<GameObject> Objects
        {
            get
            {
                foreach (var go in Loop.objects.ToArray())
                    if (!go.destroyed) yield return go;
            }
        }

        // While build runs, Awake and OnEnable wait; after it, the new objects get them in creation
        // order.
        public static void RegisterScene(string name, Action build) => Loop.scenes[name] = build;

        public static void Step() => Loop.Step();

        // Frames for that much game time (1/60 s a frame), at least one.
        public static void Step(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds * 60.0));
            for (int i = 0; i < frames; i++) Loop.Step();
        }

        // Destroys every object at once and clears the frame state; registered scenes and
        // PlayerPrefs stay.
        public static void Reset()
        {
            Loop.Reset();
            Input.Reset();
            GUI.Reset();
            EventSystem.Reset();
            Log.Clear();
            Labels.Clear();
            Screen.width = 1920;
            Screen.height = 1080;
        }

        // Replaces the PlayerPrefs with those saved in the file, each of its type; a missing file
        // gives empty prefs.
        public static void LoadPrefs(string path)
        {
            PlayerPrefs.DeleteAll();
            if (!File.Exists(path)) return;
            var saved = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, JsonElement>>>(File.ReadAllText(path));
            foreach (var pair in saved["int"]) PlayerPrefs.SetInt(pair.Key, pair.Value.GetInt32());
            foreach (var pair in saved["float"]) PlayerPrefs.SetFloat(pair.Key, pair.Value.GetSingle());
            foreach (var pair in saved["string"]) PlayerPrefs.SetString(pair.Key, pair.Value.GetString());
        }

        // Writes every PlayerPrefs value to the file as JSON, grouped by type, creating its folder.
        public static void SavePrefs(string path)
        {
            var saved = new Dictionary<string, Dictionary<string, object>> { ["int"] = new(), ["float"] = new(), ["string"] = new() };
            foreach (var pair in PlayerPrefs.values)
                saved[pair.Value is int ? "int" : pair.Value is float ? "float" : "string"][pair.Key] = pair.Value;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllText(path, JsonSerializer.Serialize(saved));
        }

        // GUI.Button with this text returns true in the next frame.
        public static void ClickGui(string label) => GUI.Click(label);

        public static void SetKey(KeyCode key, bool down) => Input.SetKey(key, down);
        public static void SetMouseButton(int button, bool down) => Input.SetMouseButton(button, down);
        public static Vector3 MousePosition { get => Input.mousePosition; set => Input.mousePosition = value; }
        public static void SetTouches(params Vector2[] positions) => Input.SetTouches(positions);
        public static void SetAxis(string name, float value) => Input.SetAxis(name, value);
        public static void SetButton(string name, bool down) => Input.SetButton(name, down);
    }
}
