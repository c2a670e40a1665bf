// Stand-in for the Unity Ads service (UnityEngine.Advertisements). There is no ad network here:
// readiness and the result of a shown ad are set by the host or tests through Ready and Result.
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
        /// <summary>Host/test control: whether an ad is ready to be shown.</summary>
        public static bool Ready = true;

        /// <summary>Host/test control: what a shown ad reports.</summary>
        public static ShowResult Result = ShowResult.Finished;

        public static bool isInitialized
        {
            get { return true; }
        }

        public static bool IsReady()
        {
            return Ready;
        }

        public static bool IsReady(string zoneId)
        {
            return Ready;
        }

        public static void Show()
        {
            Show(null, null);
        }

        /// <summary>Reports Result when an ad is ready, otherwise Failed, through the options' callback.</summary>
        public static void Show(string zoneId, ShowOptions options)
        {
            ShowResult result = Ready ? Result : ShowResult.Failed;
            if (options != null && options.resultCallback != null)
                options.resultCallback(result);
        }
    }
}
