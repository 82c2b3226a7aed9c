// Stand-in for the Umeng analytics SDK (not the service): each call is logged through Debug.Log while logging is on.
using UnityEngine;

namespace Umeng;

public static class Analytics {
    private static bool s_Log;

    public static void Start() => Log("Start()");

    public static void SetLogEnabled(bool value) {
        s_Log = value;
        Log("SetLogEnabled(" + value + ")");
    }

    public static void Event(string eventId, string label) => Log("Event(" + eventId + ", " + label + ")");

    public static void StartLevel(string level) => Log("StartLevel(" + level + ")");

    private static void Log(string call) {
        if (s_Log) {
            Debug.Log("[Umeng] " + call);
        }
    }

    internal static void Reset() => s_Log = false;
}
