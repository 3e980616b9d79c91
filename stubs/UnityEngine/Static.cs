// Stand-in for the Unity 4 engine, not the engine: time, input, saved values, levels and resources,
// as the game's scripts call them. The host sets what they return (see Engine.cs).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { R }

    /// <summary>The host sets the input of the next frame; what is pressed down lasts that frame.</summary>
    public static class Input
    {
        public static readonly HashSet<string> buttonsDown = new HashSet<string>();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly HashSet<int> mouseButtonsDown = new HashSet<int>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;

        public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButtonDown(int button) => mouseButtonsDown.Contains(button);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
    }

    /// <summary>The values live in memory.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
        public static void Save() { }
    }

    /// <summary>A level loads at the end of the frame. Quit and OpenURL are recorded for the host.</summary>
    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; } = "";
        public static bool quitCalled { get; internal set; }
        public static string openedURL { get; internal set; }

        public static void LoadLevel(int index) { Engine.levelToLoad = index; }
        public static void LoadLevel(string name) { LoadLevel(Engine.levels.FindIndex(level => level.Key == name)); }
        public static void Quit() { quitCalled = true; }
        public static void OpenURL(string url) { openedURL = url; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path) => assets.TryGetValue(path, out Object asset) ? asset : null;

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = Load(path);
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }
    }
}
