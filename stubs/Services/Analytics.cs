// Stand-in for the analytics service that the game reports its events to. Nothing is sent: each event
// is written to the log (Debug.Log).
using UnityEngine;

public static class Analytics
{
    public static void LogEvent(string eventName, string parameterName, int value)
    {
        Debug.Log(string.Format("Analytics: {0} {1}={2}", eventName, parameterName, value));
    }
}
