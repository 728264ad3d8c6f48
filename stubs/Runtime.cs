// A stand-in for the Unity engine: time, input, screen, logging, saved settings and resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, fixedDeltaTime = 0.02f, timeScale = 1;
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static void Quit() => Engine.quit = true;
    }

    public static class Screen
    {
        /// <summary>
        /// This stub always reports 1920 by 1080, unlike Unity, which reports the real screen or
        /// window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public enum TouchPhase
    {
        Began, Moved, Stationary, Ended, Canceled
    }

    public enum KeyCode
    {
        None, Escape
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static Touch? touch;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static int touchCount => touch.HasValue ? 1 : 0;
        /// <summary>
        /// This stub ignores the index and returns the single held touch, unlike Unity, which
        /// returns the touch at that index.
        /// </summary>
        public static Touch GetTouch(int index) => touch.Value;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        internal static void EndFrame()
        {
            keys.Clear();
            if (touch.HasValue)
            {
                touch = touch.Value.phase == TouchPhase.Ended ? null
                    : new Touch { position = touch.Value.position, phase = TouchPhase.Stationary };
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public class Sprite : Object
    {
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new() =>
            File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new T { name = Path.GetFileName(path) } : null;
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer = "";
    }
}
