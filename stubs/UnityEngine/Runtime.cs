// Stand-in for the engine's Time, Input, Debug, Application and Screen.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;
        internal static double now;

        public static float deltaTime { get { return Engine.Step * scale; } }
        public static float time { get { return (float)now; } }
        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return scale; }
            set { scale = Math.Max(0f, value); }
        }

        internal static void Advance() { now += deltaTime; frameCount++; }

        internal static void Reset()
        {
            now = 0;
            scale = 1f;
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static bool mouseUp;

        public static bool multiTouchEnabled { get; set; } = true;

        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        /// <summary>
        /// GetKeyUp in this stub reports the same queued keys as GetKeyDown, unlike Unity, where it
        /// is true only on the frame a key is released.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) { return keys.Contains(key); }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        public static void PressKey(KeyCode key) { keys.Add(key); }
        public static void ClickMouse() { mouseUp = true; }

        internal static void Clear()
        {
            keys.Clear();
            mouseUp = false;
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild { get; set; }

        public static void Log(object message) { Engine.Print("Log: " + (message ?? "Null")); }
        public static void LogWarning(object message) { Engine.Print("Warning: " + (message ?? "Null")); }
        public static void LogError(object message) { Engine.Print("Error: " + (message ?? "Null")); }
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }

    public static class Application
    {
        /// <summary>
        /// This property can be set in this stub, unlike Unity, where persistentDataPath is
        /// read-only.
        /// </summary>
        public static string persistentDataPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "save");

        public static RuntimePlatform platform { get; set; } =
            OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
            : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer
            : RuntimePlatform.LinuxPlayer;

        public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
        public static bool isShowingSplashScreen { get { return false; } }
        public static int targetFrameRate { get; set; } = -1;

        public static void OpenURL(string url) { Engine.Print("Open URL: " + url); }

        public static void Quit()
        {
            Engine.Quit();
            Engine.Print("Application quit");
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1280 by 720 in this stub, unlike Unity, which reports the current
        /// window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }
}
