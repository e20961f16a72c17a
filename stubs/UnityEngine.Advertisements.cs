// Stand-in for Unity Ads (UnityEngine.Advertisements); not Unity's code. There is no ad network here:
// an ad is ready and, when shown, is watched to the end. A test may make it not ready, or skipped.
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
        public static bool ready = true;
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady() => ready;

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("Unity Ads: ad " + placementId + " shown: " + result);
            // Calls back at once; Unity Ads calls back after the ad.
            options.resultCallback(result);
        }
    }
}
