// Stand-in for UnityEngine.Debug and the log (Unity engine; not available off Unity): every line prints as it happens.
using System;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public interface ILogger { bool logEnabled { get; set; } }
    sealed class Logger : ILogger { public bool logEnabled { get; set; } = true; }

    public static class Debug
    {
        public static ILogger unityLogger { get; } = new Logger();
        /// <summary>
        /// Fixed at true here, where Unity gives true only in the Editor or a Development build.
        /// </summary>
        public static bool isDebugBuild => true;

        internal static void Write(LogType type, object message, string stack = "")
        {
            if (!unityLogger.logEnabled) return;
            string text = message?.ToString() ?? "Null";
            string prefix = type switch { LogType.Warning => "[Warning] ", LogType.Error => "[Error] ", LogType.Assert => "[Assert] ", LogType.Exception => "[Exception] ", _ => "" };
            Console.Out.WriteLine(prefix + text);
            Application.RaiseLog(text, stack, type);
        }
        public static void Log(object message) => Write(LogType.Log, message);
        public static void Log(object message, Object context) => Write(LogType.Log, message);
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);
        public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, string.Format(format, args));
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogError(object message, Object context) => Write(LogType.Error, message);
        public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
        public static void LogException(Exception exception) => LogException(exception, null);
        public static void LogException(Exception exception, Object context)
        {
            var at = exception.StackTrace?.Split('\n')[0].Trim() ?? "";
            Write(LogType.Exception, $"{exception.GetType().Name}: {exception.Message}" + (at.Length > 0 ? "\n  " + at : ""), exception.StackTrace ?? "");
        }
        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message); }
        /// <summary>
        /// The draw calls do nothing here, where Unity draws the lines in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f) { }
    }
}
