// Stand-in for the Unity engine: Time (advanced by EngineLoop.Step), Debug (to the console), Random
// (a seeded xorshift128), Application, PlayerPrefs (in memory), Input (no input unless host sets it),
// Screen, and the enums KeyCode, SystemLanguage, TextAnchor.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            deltaTime = dt;
            time += deltaTime;
            realtimeSinceStartup += dt;
        }

        internal static void ResetTime()
        {
            time = deltaTime = realtimeSinceStartup = 0f;
            frameCount = 0;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Always true here, unlike Unity, which gives true only in the editor and in development
        /// builds.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        internal static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
    }

    public static class Random
    {
        static uint s_X, s_Y, s_Z, s_W;

        static Random() { InitState(Environment.TickCount); }

        public static void InitState(int seed)
        {
            s_X = (uint)seed;
            s_Y = s_X * 1812433253u + 1u;
            s_Z = s_Y * 1812433253u + 1u;
            s_W = s_Z * 1812433253u + 1u;
        }

        static uint Next()
        {
            uint t = s_X ^ (s_X << 11);
            s_X = s_Y; s_Y = s_Z; s_Z = s_W;
            s_W = s_W ^ (s_W >> 19) ^ t ^ (t >> 8);
            return s_W;
        }

        // 0..1 inclusive.
        public static float value { get { return (Next() & 0x7FFFFFu) / (float)0x7FFFFF; } }

        public static float Range(float min, float max) { return min + (max - min) * value; }

        // max exclusive.
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            return min + (int)(Next() % (uint)(max - min));
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = Range(0f, 2f * Mathf.PI), r = (float)Math.Sqrt(value);
                return new Vector2(r * (float)Math.Cos(angle), r * (float)Math.Sin(angle));
            }
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f) return v;
                }
            }
        }
    }

    public static class Application
    {
        /// <summary>
        /// Always true here, unlike Unity, where it is false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static string streamingAssetsPath { get { return System.IO.Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static int targetFrameRate { get; set; } = -1;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary for the life of the process, unlike Unity, which
        /// saves them to disk so they outlast a restart.
        /// </summary>
        static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) { s_Values[key] = value; }
        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return s_Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }
        public static void SetString(string key, string value) { s_Values[key] = value; }
        public static string GetString(string key, string defaultValue)
        {
            object v;
            return s_Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }
        public static void DeleteAll() { s_Values.Clear(); }
    }

    // No input unless host sets it: the sets and mousePosition are filled by whoever drives the frames.
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> KeysUp = new HashSet<KeyCode>();
        public static readonly HashSet<int> MouseButtonsHeld = new HashSet<int>();
        public static readonly HashSet<int> MouseButtonsDown = new HashSet<int>();
        public static readonly HashSet<int> MouseButtonsUp = new HashSet<int>();

        public static bool GetKeyDown(KeyCode key) { return KeysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return KeysUp.Contains(key); }
        public static bool GetMouseButton(int button) { return MouseButtonsHeld.Contains(button); }
        public static bool GetMouseButtonDown(int button) { return MouseButtonsDown.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return MouseButtonsUp.Contains(button); }

        // Down and up hold for the frame they happen in; EngineLoop.Step clears them at its end.
        internal static void EndFrame()
        {
            KeysDown.Clear(); KeysUp.Clear();
            MouseButtonsDown.Clear(); MouseButtonsUp.Clear();
        }

        internal static void ResetInput()
        {
            mousePosition = Vector3.zero;
            KeysDown.Clear(); KeysUp.Clear();
            MouseButtonsHeld.Clear(); MouseButtonsDown.Clear(); MouseButtonsUp.Clear();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 here, unlike Unity, which reports the size of the actual window or
        /// display.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public enum KeyCode
    {
        J = 106
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian,
        Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
        Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified
    }

    public enum TextAnchor
    {
        UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter
    }
}
