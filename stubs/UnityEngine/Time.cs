// Stand-in for the Unity engine (UnityEngine): time, application, screen and the log.
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, unscaledDeltaTime, fixedDeltaTime = 0.02f, timeScale = 1;
        internal static double now;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static void OpenURL(string _url) => Debug.Log("OpenURL: " + _url);
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        /// <summary>
        /// Fixed at 1080 by 1920, whereas Unity reports the display's resolution.
        /// </summary>
        public static Resolution currentResolution = new Resolution { width = 1080, height = 1920 };
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1, SystemSetting = -2;
    }

    public class Logger
    {
        public bool logEnabled = true;
    }

    /// Logs to standard output, a line a call.
    public static class Debug
    {
        public static Logger unityLogger = new Logger();
        public static void Log(object _message)
        {
            if (unityLogger.logEnabled) Console.Out.WriteLine(_message);
        }
        public static void LogError(object _message) => Log("Error: " + _message);
        /// <summary>
        /// Empty body, whereas Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 _start, Vector3 _end, Color _color) { }
    }
}
