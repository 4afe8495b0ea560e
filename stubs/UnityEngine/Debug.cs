// Part of the plain stand-in for the Unity engine.
using System.Globalization;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Host.Write(ToText(message));
        public static void Log(object message, Object context) => Log(message);
        public static void LogFormat(string format, params object[] args) => Log(Format(format, args));
        public static void LogWarning(object message) => Host.Write("Warning: " + ToText(message));
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(Format(format, args));
        public static void LogError(object message) => Host.Write("Error: " + ToText(message));
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogErrorFormat(string format, params object[] args) => LogError(Format(format, args));

        private static string ToText(object message) => message == null ? "Null" : message.ToString();

        private static string Format(string format, object[] args) => string.Format(CultureInfo.InvariantCulture, format, args);
    }
}
