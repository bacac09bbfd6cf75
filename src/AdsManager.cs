/*
 * Acts as the game's single ad front end: it picks an ad backend, keeps a reward video loaded and
 * routes ad requests to that backend. Awake chooses the dummy or Android handler, initializes it
 * with this manager and starts a video fetch. Update refetches while no video is ready and also
 * fires timed gameplay ads. Handlers call back into VideoStateChanged, OnAdClosed and OnAdError,
 * which update readiness and complete the one pending adCompleteCallback with true or false.
 */
using System;
using System.Collections;
using Scripts.Ads;
using UnityEngine;

public class AdsManager : MonoBehaviour{
    
    public delegate void VideoAdEnabled(bool ready);

    public event VideoAdEnabled onVideoAdEnabled;

    public float startupAdsTimeout = 3f;
    public int pauseGameAdFrequency = 3;
    public int endGameFrequency = 1;
    public float gameplayAdsRepeatInterval = 300;

    public bool disableAds;
    public bool useDummy;

    public static AdsManager instance { get; private set; }

    private IAdHandler adHandler;

    /// <summary>
    /// Realtime timestamp of the last gameplay ad, so the interval keeps counting while
    /// Time.timeScale is zero.
    /// </summary>
    private float lastGameplayAd;

    private int pauseAdCounter;

    private int endGameCounter;
    /// <summary>
    /// Holds only one pending completion, so a later ShowPauseGameAds or ShowMissionEndAds call
    /// overwrites one that has not finished.
    /// </summary>
    private Action<bool> adCompleteCallback;
    public float gameplayAdsTimer {
        // Seconds left until the next gameplay ad: with an interval of 300 and 120 s since the
        // last ad, 300 - 120 = 180. It goes negative when Update never resets the timestamp, for
        // example while disableAds is set.
        get {return gameplayAdsRepeatInterval -(Time.realtimeSinceStartup-lastGameplayAd); }
    }

    public float repeatVideoFetch = 2f;

    public bool isVideoAdReady { get; private set; }

    public int currentVideoBonus { get; private set; }

    private void OnEnable()
    {
        DontDestroyOnLoad(gameObject);
        instance = this;
        lastGameplayAd = Time.realtimeSinceStartup;
    }

    private void Update()
    {
        // Polls on scaled Time.time, so no refetch happens while timeScale is 0, and the stamp
        // still advances when a video is already ready.
        if(Time.time-lastVideoFetch>= repeatVideoFetch)
        {
            if (!isVideoAdReady)
            {
                FetchVideo();
            }
            lastVideoFetch = Time.time;
        }
        // An interval of 0 turns timed gameplay ads off.
        if (!disableAds && gameplayAdsRepeatInterval != 0 && (Time.realtimeSinceStartup - lastGameplayAd) >= gameplayAdsRepeatInterval) {
            lastGameplayAd = Time.realtimeSinceStartup;
            ShowGameplayAds();
        }
    }

    //----------------------------------------------
    private void FetchVideo() {
        adHandler.FetchVideo();
    }

    public void VideoStateChanged(bool isReady) {
        isVideoAdReady = isReady;
        if (onVideoAdEnabled != null) {
            onVideoAdEnabled(isVideoAdReady);
        }
    }

    void Awake () {
        if (useDummy) {
            adHandler = new AdHandlerDummy();
        }else {
            adHandler = new AdHandlerAndroid();
        }

        adHandler.Initialize(this);
        // The bonus persists across sessions, and a first run yields 100.
        currentVideoBonus = PlayerPrefs.GetInt(VideoBonus, DefaultVideoBonus);
        FetchVideo();
    }

    //----------------------------------------------
    public void ShowTestSuit() {
    }

    
    //----------------------------------------------
    public void ShowStartupAds() {
        if (disableAds) {
            OnAdClosed();
            return;
        }

        
        StartCoroutine(ShowStartupAdsLater());
    }

    //-------------------------------------------------
    public IEnumerator ShowStartupAdsLater() {
        // This is a scaled-time wait, so a timeScale of 0 holds the interstitial back until time
        // resumes.
        yield return new WaitForSeconds(startupAdsTimeout);
        if (adHandler != null) {
            adHandler.ShowInterstitial();
        }
    }
    
    //----------------------------------------------
    public void ShowGameplayAds() {
        if (disableAds) {
            // Completes whatever callback an earlier pause or mission-end request left pending.
            OnAdClosed();
            return;
        }
        if (adHandler != null) {
            adHandler.ShowVideo();
        }
    }

    //-------------------------------------------------
    public void ShowReturnToMenuAds() {
        if (disableAds) {
            OnAdClosed();
            return;
        }
        if (adHandler != null) {
            adHandler.ShowInterstitial();
        }
    }

    //-------------------------------------------------
    public void ShowMissionStartAds() {
        if (adHandler != null) {
            adHandler.ShowInterstitial();
        }
    }

    //-------------------------------------------------
    public void ShowMissionEndAds(Action<bool> adComplete = null) {
        // When no ad is shown below, it is run at once as closed.
        adCompleteCallback = adComplete;
        if (disableAds) {
            OnAdClosed();
            return;
        }
        endGameCounter++;
        if (endGameCounter % endGameFrequency == 0 && adHandler != null) {
            adHandler.ShowInterstitial();
            return;
        }
        OnAdClosed();
    }

    //-------------------------------------------------
    public void ShowPauseGameAds(Action<bool> adComplete = null) {
        adCompleteCallback = adComplete;
        if (disableAds) {
            OnAdClosed();
            return;
        }

        pauseAdCounter++;
        // With a frequency of 3, calls 1 and 2 close at once and call 3 shows an interstitial,
        // whose later hide or failed event completes the callback.
        if (pauseAdCounter % pauseGameAdFrequency == 0 && adHandler != null) {
            adHandler.ShowInterstitial();
            return;
        }
        OnAdClosed();
    }

    //-------------------------------------------------
    public void ShowVideo(Action successCallback) { 
        if (adHandler != null) {
            // The handler holds the success callback and runs it only when the video is watched to
            // its end; it is kept apart from adCompleteCallback.
            adHandler.ShowRewardVideo(successCallback);
        }
    }

    //-------------------------------------------------
    public void OnAdClosed() {
        if (adCompleteCallback != null) {
            // The callback is cleared after it runs, so a second close event cannot complete it
            // twice.
            adCompleteCallback(true);
            adCompleteCallback = null;
        }
    }

    //-------------------------------------------------
    public void OnAdError() {
        if (adCompleteCallback != null) {
            adCompleteCallback(false);
            adCompleteCallback = null;
        }
    }

    //-------------------------------------------------
    public void ShowBanner() {
        if (disableAds) {
            return;
        }
        adHandler.ShowBanner();
    }

    //-------------------------------------------------
    public void HideBanner() {
        adHandler.HideBanner();
    }

    /// <summary>
    /// Starts at 0, so the first refetch check passes once Time.time reaches repeatVideoFetch.
    /// </summary>
    private float lastVideoFetch;
	private const string VideoBonus = "PrefKeys.VideoBonus";
	private const int DefaultVideoBonus = 100;
	private const int VideoBonusIncrease = 50;

    //-------------------------------------------------
    public void ProgressVideoBonus() {
        // Each call raises the reward by 50 (100, 150, 200) and saves it at once.
        currentVideoBonus+= VideoBonusIncrease;
        PlayerPrefs.SetInt(VideoBonus,currentVideoBonus);
        PlayerPrefs.Save();
    }

    //-------------------------------------------------
    public void ShowMoreGames() {
        adHandler.ShowInterstitial();
    }
}
