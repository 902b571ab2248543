// Stand-in for Unity Ads (UnityEngine.Advertisements): an ad service, so plain and local. Initialize
// makes the videos ready from the next frame on (never when ADS_NOT_READY=1); Show plays at once and
// calls resultCallback with the ShowResult that ADS_RESULT names (Finished by default; Skipped,
// Failed), or Failed when no video is ready. Each show is written to Engine.Log as "[unityads] ...".
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static int initFrame = -1;

        /// <summary>The engine was restarted: its frames count from 0 again.</summary>
        internal static void Reset() => initFrame = -1;

        public static bool isSupported => true;
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            if (!isInitialized) initFrame = Time.frameCount;
            isInitialized = true;
        }

        public static bool IsReady() => IsReady(null);
        public static bool IsReady(string placementId)
        {
            if (!isInitialized || Environment.GetEnvironmentVariable("ADS_NOT_READY") == "1") return false;
            return Time.frameCount > initFrame;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result;
            if (!IsReady(placementId)) result = ShowResult.Failed;
            else if (!Enum.TryParse(Environment.GetEnvironmentVariable("ADS_RESULT"), true, out result)) result = ShowResult.Finished;
            Engine.Log.Add("[unityads] show " + placementId + " -> " + result);
            options?.resultCallback?.Invoke(result);
        }
    }
}
