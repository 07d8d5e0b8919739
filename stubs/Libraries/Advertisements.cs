// Stand-in for Unity Ads (UnityEngine.Advertisements). No ad is ever ready and a show shows
// nothing, unless the host makes a placement ready with the outcome its show ends with; showing
// uses it up. A placement that is not ready calls back Failed.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        const string DefaultPlacement = "video";

        static readonly Dictionary<string, ShowResult> ready = new Dictionary<string, ShowResult>();

        static Advertisement() { EngineHost.Resetting += ready.Clear; }

        // Host call: the next show of this placement ends with outcome.
        public static void MakeReady(string placement, ShowResult outcome)
        {
            ready[placement] = outcome;
        }

        public static bool IsReady(string placement)
        {
            return placement != null && ready.ContainsKey(placement);
        }

        public static void Show()
        {
            Show(DefaultPlacement, null);
        }

        public static void Show(string placement, ShowOptions options)
        {
            ShowResult result = ShowResult.Failed;
            if (IsReady(placement))
            {
                result = ready[placement];
                ready.Remove(placement);
            }
            if (options != null && options.resultCallback != null) options.resultCallback(result);
        }
    }
}
