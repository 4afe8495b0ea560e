// Part of the plain stand-in for the Unity engine.
using System.Globalization;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Host.Write(message == null ? "Null" : message.ToString());
        public static void LogFormat(string format, params object[] args) => Log(string.Format(CultureInfo.InvariantCulture, format, args));
    }
}
