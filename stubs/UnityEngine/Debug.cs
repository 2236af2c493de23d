// Stand-in for the Unity engine's Debug and ILogger: silent unless HOTPOT_DEBUG=1 (then stderr).
using System;

namespace UnityEngine
{
    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    public static class Debug
    {
        private sealed class Logger : ILogger
        {
            public bool logEnabled { get; set; } = true;
        }

        private static readonly Logger s_Logger = new Logger();

        public static ILogger logger
        {
            get { return s_Logger; }
        }

        private static void Write(string kind, object message)
        {
            if (s_Logger.logEnabled && Settings.DebugLog)
            {
                Console.Error.WriteLine(kind + (message == null ? "Null" : message.ToString()));
            }
        }

        public static void Log(object message) { Write("", message); }
        /// <summary>
        /// The context is ignored here, unlike Unity, which links the message to that object.
        /// </summary>
        public static void Log(object message, Object context) { Write("", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }

        public static void LogException(Exception exception)
        {
            Engine.LogException(exception);
        }

        /// <summary>
        /// Draws nothing, unlike Unity, which draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }
    }
}
