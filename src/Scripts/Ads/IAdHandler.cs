using System;

namespace Scripts.Ads {
    /// <summary>
    /// What AdsManager asks of an ad network; the handler reports back to the manager given to
    /// Initialize.
    /// </summary>
    public interface IAdHandler {
        void Initialize(AdsManager manager);
        void ShowInterstitial();
        void ShowBanner();
        void HideBanner();
        void ShowRewardVideo(Action successCallback);
        void ShowVideo();
        void FetchVideo();
    } //interface
} //namespace
