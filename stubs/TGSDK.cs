// Stand-in for the TGSDK ad service (namespace Together). There is no ad network here: after
// Initialize and PreloadAd an ad counts as ready; ShowAd shows nothing, uses the ad up and reports
// it closed through AdCloseCallback.
using System;

namespace Together
{
    public static class TGSDK
    {
        static bool initialized;
        static bool adReady;

        public static Action<string> PreloadAdFailedCallback;
        public static Action<string> AdCompleteCallback;
        public static Action<string> AdCloseCallback;
        public static Action<string> AdShowFailedCallback;

        public static void Initialize(string appId)
        {
            initialized = true;
        }

        public static void PreloadAd()
        {
            adReady = initialized;
        }

        public static bool CouldShowAd(string sceneId)
        {
            return adReady;
        }

        public static void ShowAd(string sceneId)
        {
            adReady = false;
            if (AdCloseCallback != null)
            {
                AdCloseCallback(sceneId);
            }
        }
    }
}
