// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service: every placement is ready, and a
// shown video is printed and watched to its end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId) => true;

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("[ad] " + placementId);
            options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
