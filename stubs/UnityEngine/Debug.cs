// A plain stand-in for the Unity engine (UnityEngine), written from the app's calls: the console,
// the application's settings and paths, and the key input that the host feeds in.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Log,
        Exception
    }

    /// <summary>
    /// The engine's console: every line goes to Application.logMessageReceived, where the host reads it.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Application.raiseLog(message + string.Empty, LogType.Log);
        }

        public static void LogError(object message)
        {
            Application.raiseLog(message + string.Empty, LogType.Error);
        }

        public static void LogException(Exception exception)
        {
            Application.raiseLog(exception.GetType().Name + ": " + exception.Message, LogType.Exception);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        /// <summary>
        /// The folder for saved files: the environment variable UNITY_PERSISTENT_DATA_PATH, or else
        /// ~/.construction-calc. It is made when missing.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".construction-calc");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        internal static void raiseLog(string message, LogType type)
        {
            if (logMessageReceived != null)
            {
                logMessageReceived(message, string.Empty, type);
            }
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    /// <summary>
    /// A key counts as pressed down for the one frame after the host presses it.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        internal static void endFrame()
        {
            keysDown.Clear();
        }
    }

    public static class Time
    {
        /// <summary>
        /// Seconds since the start; the host moves it on with PlayerLoop.Wait.
        /// </summary>
        public static float time { get; internal set; }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }
    }
}
