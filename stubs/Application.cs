// Stand-in for UnityEngine.Application and Debug (not Unity itself): the data folder, level loads and the log (to stderr).
using System;
using System.IO;

namespace UnityEngine;

public enum LogType { Error, Assert, Warning, Log, Exception }

public static class Application {
    public delegate void LogCallback(string condition, string stackTrace, LogType type);

    private static string s_DataPath;

    public static event LogCallback logMessageReceived;

    /// <summary>A folder per user, made on first use; tests may point it elsewhere.</summary>
    public static string persistentDataPath {
        get {
            s_DataPath = s_DataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "cargame");
            Directory.CreateDirectory(s_DataPath);
            return s_DataPath;
        }
        // Unity's persistentDataPath is read-only; this stub also lets it be set, and its getter
        // creates the folder on every read.
        set => s_DataPath = value;
    }

    public static void LoadLevel(string name) => Engine.LoadScene(name);

    internal static void Log(object message, string stackTrace, LogType type) {
        string condition = message?.ToString() ?? "Null";
        Console.Error.WriteLine((type == LogType.Log ? "" : type + ": ") + condition + (string.IsNullOrEmpty(stackTrace) ? "" : "\n" + stackTrace));
        logMessageReceived?.Invoke(condition, stackTrace, type);
    }
}

public static class Debug {
    public static void Log(object message) => Application.Log(message, "", LogType.Log);
    public static void LogWarning(object message) => Application.Log(message, "", LogType.Warning);
    public static void LogError(object message) => Application.Log(message, "", LogType.Error);
    public static void LogException(Exception exception) => Application.Log(exception.GetType().Name + ": " + exception.Message, exception.StackTrace, LogType.Exception);
}
