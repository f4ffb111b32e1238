// Plain stand-in for the Unity engine: only the members that src/ and example/ call.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        E, UpArrow, LeftArrow, RightArrow, Escape,
        Joystick1Button0, Joystick1Button1, Joystick1Button7,
        Joystick2Button0, Joystick2Button1, Joystick2Button7,
    }

    /// <summary>The keys held and axes read this frame, as the player loop hands them on.</summary>
    public static class Input
    {
        static ISet<KeyCode> held = new HashSet<KeyCode>(), before = held;
        static IDictionary<string, float> axes = new Dictionary<string, float>();

        internal static void Next(ISet<KeyCode> keys, IDictionary<string, float> values)
        {
            before = held;
            held = keys;
            axes = values;
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
    }

    /// <summary>Kept for the run only.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Application
    {
        public static void Quit() => PlayerLoop.quit = true;
    }
}
