using System;
using Heyzap;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Scripts.Ads {
    /// <summary>
    /// Heyzap-backed handler. Reports video readiness and ad close/error back to the AdsManager
    /// passed to Initialize; the listeners registered there are the only source of those reports.
    /// </summary>
    public class AdHandlerAndroid : IAdHandler {
        
        
        /// <summary>
        /// Set by ShowRewardVideo and run once when the incentivized video is watched to its end,
        /// then cleared. A second ShowRewardVideo before that replaces the earlier callback, which
        /// then never runs.
        /// </summary>
        private Action videoWatchCallback;

        /// <summary>
        /// True from a fetch request until the SDK answers with available, fetched_failed, failed
        /// or hide.
        /// </summary>
        public bool fetching { get; private set; }

        //-------------------------------------------------
        public void Initialize(AdsManager manager) {
            fetching = false;
            // Must run before any listener is set or any ad is shown or fetched.
            HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
         
              // Interstitials only report close and error to the manager, which runs and clears
              // any pending mission-end or pause callback.
              HZInterstitialAd.AdDisplayListener listener = delegate (string adState, string adTag) {
                if (adState.Equals("show")) {
                    // Called when an ad is shown
                }
                if (adState.Equals("hide")) {
                    // Called when an ad is closed
                    manager.OnAdClosed();
                }
                if (adState.Equals("click")) {
                    // Called when an ad is clicked
                }
                if (adState.Equals("failed")) {
                    // Called when an Ad failed to show. Refer to the ad-network specific
                    // documentation for more details on reasons the ad failed to show,
                    // but here are a few failures common to all ad networks:
                    // 1. There was no internet connection
                    // 2. (Fullscreen ads only) you attempted to show an ad while another
                    // one was already showing
                    manager.OnAdError();
                }
                if (adState.Equals("available")) {
                    // Called when an Ad becomes available to be shown
                }
                if (adState.Equals("fetched_failed")) {
                    // Called when a fetch request failed. Refer to the network-specific
                    // documentation for more details on why a request can fail
                }
                if (adState.Equals("audio_starting")) {
                    // Called when the interstitial is going to start playing audio.
                    // You should mute your game's audio when this is fired.
                    AudioListener.volume = 0;
                }
                if (adState.Equals("audio_finished")) {
                    // Called when the interstitial is done playing audio.
                    // It's safe to unmute your game's audio now.
                    AudioListener.volume = 1;
                }
            };
            HZInterstitialAd.SetDisplayListener(listener);
            
            // Rewarded video listener. A completed view grants the reward, and since the shown ad
            // is used up, hide drops readiness to false so the manager refetches.
            HZIncentivizedAd.AdDisplayListener incentivizedDelegate = delegate(string adState, string adTag) {
                if (adState.Equals("show")) {
                    // Called when an ad is shown
                }
                if (adState.Equals("incentivized_result_complete")) {
                    // Called when the video was watched to its end
                    if (videoWatchCallback != null) {
                        videoWatchCallback();
                    }
                    videoWatchCallback = null;
                }
                if (adState.Equals("hide")) {
                    // Called when an ad is closed
                    fetching = false;
                    // Readiness is cleared before OnAdClosed, so handlers of the pending ad
                    // callback already see no video ready.
                    manager.VideoStateChanged(false);
                    manager.OnAdClosed();
                    
                }
                if (adState.Equals("click")) {
                    // Called when an ad is clicked
                }
                // A failed show also clears readiness, so the manager's periodic refetch starts
                // again.
                if (adState.Equals("failed")) {
                    fetching = false;
                    manager.VideoStateChanged(false);
                    manager.OnAdError();
                }
                // Only this state reports readiness true; AdsManager.Update stops refetching while
                // it holds.
                if (adState.Equals("available")) {
                    fetching = false;
                    manager.VideoStateChanged(true);
                    
                }
                if (adState.Equals("fetched_failed")) {
                    fetching = false;
                    manager.VideoStateChanged(false);
                    
                }
                if (adState.Equals("audio_starting")) {
                    AudioListener.volume = 0;
                }
                if (adState.Equals("audio_finished")) {
                    AudioListener.volume = 1;
                }
            };
            HZIncentivizedAd.SetDisplayListener(incentivizedDelegate);

            // Plain video ads only reset the fetching flag; they never report readiness, close or
            // error to the manager.
            HZVideoAd.AdDisplayListener videoListener = delegate(string adState, string adTag) {
                if (adState.Equals("show")) {
                    // Called when an ad is shown
                }
                if (adState.Equals("hide")) {
                    // Called when an ad is closed
                    fetching = false;
                }
                if (adState.Equals("click")) {
                    // Called when an ad is clicked
                }
                if (adState.Equals("failed")) {
                    fetching = false;
                    // Called when an Ad failed to show. Refer to the ad-network specific
                    // documentation for more details on reasons the ad failed to show,
                    // but here are a few failures common to all ad networks:
                    // 1. There was no internet connection
                    // 2. (Fullscreen ads only) you attempted to show an ad while another
                    // one was already showing
                }
                if (adState.Equals("available")) {
                    Debug.Log("AdHandlerAndroid > heyzap video fetched OK");
                    fetching = false;
                    // Called when an Ad becomes available to be shown
                }
                if (adState.Equals("fetched_failed")) {
                    // Called when a fetch request failed. Refer to the network-specific
                    // documentation for more details on why a request can fail
                    fetching = false;
                }
                if (adState.Equals("audio_starting")) {
                    // Called when the video is going to start playing audio.
                }
                if (adState.Equals("audio_finished")) {
                    // Called when the video is done playing audio.
                }
            };
            HZVideoAd.SetDisplayListener(videoListener);
        }

        //-------------------------------------------------
        private void HandleAdLoaded(object sender, EventArgs args) {
        }

        //-------------------------------------------------
        public void ShowHeyZapInterstital() {
            HZInterstitialAd.Show();
        }

        //-------------------------------------------------
        public void ShowInterstitial() {
            ShowHeyZapInterstital();
        }

        //-------------------------------------------------
        public void ShowBanner() {
            HZBannerAd.ShowWithOptions(new HZBannerShowOptions { Position = "bottom" });
        }

        //-------------------------------------------------
        public void HideBanner() {
            HZBannerAd.Destroy();
        }

        //-------------------------------------------------
        public void ShowHeyZapVideo() {
            HZVideoAd.Show();
        }

        //-------------------------------------------------
        public void ShowRewardVideo(Action watchCallback) {
            videoWatchCallback = watchCallback;
            ShowRewardVideo();
        }

        //-------------------------------------------------
        public void ShowVideo() {
            HZVideoAd.Show();
        }

        //-------------------------------------------------
        private void ShowRewardVideo() {
            if (HZIncentivizedAd.IsAvailable()) {
                HZIncentivizedAd.Show();
            }
            else {
                fetching = true;
                HZIncentivizedAd.Fetch();
            }
        }

        //-------------------------------------------------
        public void FetchVideo() {
            fetching = true;
            HZIncentivizedAd.Fetch();
        }
        
    }
}
