// Stand-in for the Unity Ads service (UnityEngine.Advertisements): plays no video. It is always ready,
// and every video shown counts as watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public bool pause;
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }
        public static void Initialize(string gameId, bool testMode) => isInitialized = true;
        public static bool isReady(string zoneId) => true;
        public static void Show(string zoneId, ShowOptions options) => options?.resultCallback?.Invoke(ShowResult.Finished);
    }
}
