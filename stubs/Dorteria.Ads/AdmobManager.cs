// Stand-in for Dorteria's Dorteria.Ads.AdmobManager (AdMob wrapper): plain ads stand-in, no ad is loaded or shown and no reward is given.
using System;

namespace Dorteria.Ads {
    public static class AdmobManager {
        public static bool IsBannerLoaded() {
            return false;
        }

        public static void ShowBanner(string position) {
            UnityEngine.Debug.Log("[Admob] ShowBanner " + position + ": no banner loaded");
        }

        public static void HideBanner() {
            UnityEngine.Debug.Log("[Admob] HideBanner");
        }

        public static void ShowInterstitial() {
            UnityEngine.Debug.Log("[Admob] ShowInterstitial: no ad loaded");
        }

        // The reward callback is never invoked: no rewarded ad is ever shown.
        public static void ShowReward(Action<float> onResult) {
            UnityEngine.Debug.Log("[Admob] ShowReward: no ad loaded, no reward");
        }
    }
}
