// Stand-in for UnityEngine.Advertisements (Unity Ads 2.x): a video is ready once initialized, and showing it finishes at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        // The engine generation Initialize ran in (Engine.Reset starts a new game without it); -1: never.
        private static int s_InitializedGeneration = -1;

        public static bool isInitialized
        {
            get { return s_InitializedGeneration == Engine.Generation; }
        }

        public static void Initialize(string gameId, bool testMode = false)
        {
            s_InitializedGeneration = Engine.Generation;
        }

        public static bool IsReady()
        {
            return isInitialized;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            if (!isInitialized)
            {
                return;
            }
            Engine.Print("[Ads] video shown");
            if (showOptions != null && showOptions.resultCallback != null)
            {
                showOptions.resultCallback(ShowResult.Finished);
            }
        }
    }
}
