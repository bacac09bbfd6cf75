/*
 * Stands in for a real ad network by answering every request at once through the AdsManager passed
 * to Initialize. Initialize must run first, since the other calls use that manager.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Scripts.Ads {
    public class AdHandlerDummy : IAdHandler {
        private AdsManager adsManager;

        public void Initialize(AdsManager manager) {
            Debug.LogWarning("AdHandlerDummy > Initialize");
            adsManager = manager;
        }

        //-------------------------------------------------
        public void ShowInterstitial() {
            Debug.LogWarning("AdHandlerDummy > ShowInterstitial");
            // Closes at once, so a pending pause or mission-end callback gets true.
            adsManager.OnAdClosed();
        }

        //-------------------------------------------------
        public void ShowBanner() {
            Debug.LogWarning("AdHandlerDummy > ShowBanner");
        }

        //-------------------------------------------------
        public void HideBanner() {
            Debug.LogWarning("AdHandlerDummy > HideBanner");
        }

        //-------------------------------------------------
        public void ShowRewardVideo(Action successCallback) {
            // Grants the reward right away, then marks the video as used, so the manager's Update
            // fetches again after repeatVideoFetch.
            successCallback();
            adsManager.VideoStateChanged(false);
        }

        //-------------------------------------------------
        public void ShowVideo() {
            Debug.LogWarning("AdHandlerDummy > ShowVideo");
        }

        //-------------------------------------------------
        public void FetchVideo() {
            // Random.value lies between 0 and 1, so a fetch reports ready about 70% of the time.
            adsManager.VideoStateChanged(Random.value>0.3f);
        }
    } //class
} //namespace
