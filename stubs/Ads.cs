// Stand-in for Unity Ads (not the ad service): supported, ready once initialized, every ad watched to the end.
using System;

namespace UnityEngine.Advertisements;

public enum ShowResult { Failed, Skipped, Finished }

public class ShowOptions {
    public Action<ShowResult> resultCallback { get; set; }
}

public static class Advertisement {
    public static bool isSupported => true;
    public static bool isInitialized { get; private set; }

    public static void Initialize(string gameId, bool testMode = false) => isInitialized = true;

    public static bool IsReady(string placementId = null) => isInitialized;

    /// <summary>Reports Finished at once (Failed before Initialize).</summary>
    public static void Show(string placementId, ShowOptions options) {
        options?.resultCallback?.Invoke(isInitialized ? ShowResult.Finished : ShowResult.Failed);
    }

    internal static void Reset() => isInitialized = false;
}
