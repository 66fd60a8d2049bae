// Stand-in for the Appodeal 2.x Unity SDK (AppodealAds.Unity.Api.Appodeal): ads load, play and finish on later frames.
using System;
using AppodealAds.Unity.Common;
using UnityEngine;

namespace AppodealAds.Unity.Api
{
    /// <summary>After initialize, each initialised ad type loads once the frame's updates are done; show plays a loaded ad
    /// (shown, finished, closed, each a frame apart) and the ad is then cached again. Nothing ever fails to load.</summary>
    public class Appodeal
    {
        public const int REWARDED_VIDEO = 128;
        public const int RewardAmount = 1;
        public const string RewardName = "reward";

        private static IRewardedVideoAdListener rewardedVideoListener;
        private static int loading, loaded; // bit sets of ad types
        private static int seenFrame;

        public static void initialize(string appKey, int adTypes)
        {
            CheckReset();
            Debug.Log("[Appodeal] initialize " + Name(adTypes));
            Cache(adTypes);
        }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) { CheckReset(); rewardedVideoListener = listener; Debug.Log("[Appodeal] rewarded video callbacks set"); }
        public static void disableLocationPermissionCheck() { CheckReset(); Debug.Log("[Appodeal] location permission check disabled"); }
        public static void disableNetwork(string network) { CheckReset(); Debug.Log("[Appodeal] network disabled: " + network); }
        public static void setLogging(bool logging) { CheckReset(); Debug.Log("[Appodeal] logging " + (logging ? "on" : "off")); }

        public static bool isLoaded(int adTypes) { CheckReset(); return (loaded & adTypes) != 0; }

        public static bool show(int adTypes)
        {
            CheckReset();
            int type = First(loaded & adTypes);
            if (type == 0) { Debug.Log("[Appodeal] show " + Name(adTypes) + ": no ad loaded"); return false; }
            loaded &= ~type;
            Debug.Log("[Appodeal] show " + Name(type));
            Later(delegate
            {
                Debug.Log("[Appodeal] " + Name(type) + " shown");
                Later(delegate
                {
                    Debug.Log("[Appodeal] " + Name(type) + " finished (" + RewardAmount + " " + RewardName + ")");
                    Later(delegate
                    {
                        Debug.Log("[Appodeal] " + Name(type) + " closed");
                        Cache(type); // autocache
                        if (type == REWARDED_VIDEO && rewardedVideoListener != null) rewardedVideoListener.onRewardedVideoClosed();
                    });
                    if (type == REWARDED_VIDEO && rewardedVideoListener != null) rewardedVideoListener.onRewardedVideoFinished(RewardAmount, RewardName);
                });
                if (type == REWARDED_VIDEO && rewardedVideoListener != null) rewardedVideoListener.onRewardedVideoShown();
            });
            return true;
        }

        private static void Cache(int adTypes)
        {
            for (int bit = 1; bit != 0 && bit <= adTypes; bit <<= 1)
            {
                int type = bit;
                if ((adTypes & type) == 0 || ((loading | loaded) & type) != 0) continue;
                loading |= type;
                Debug.Log("[Appodeal] loading " + Name(type));
                Later(delegate
                {
                    loading &= ~type;
                    loaded |= type;
                    Debug.Log("[Appodeal] " + Name(type) + " loaded");
                    if (type == REWARDED_VIDEO && rewardedVideoListener != null) rewardedVideoListener.onRewardedVideoLoaded();
                });
            }
        }

        /// <summary>Runs the action later in the frame, or on the next frame when posted by a posted action.</summary>
        private static void Later(Action action) { EngineLoop.Post(action); }

        /// <summary>The engine's clock going back means EngineLoop.Reset ran (tests): the loaded ads are dropped.</summary>
        private static void CheckReset()
        {
            if (Time.frameCount < seenFrame) loading = loaded = 0;
            seenFrame = Time.frameCount;
        }

        private static int First(int bits) { return bits & -bits; }
        private static string Name(int adTypes) { return adTypes == REWARDED_VIDEO ? "REWARDED_VIDEO" : "ad types " + adTypes; }
    }
}
