/*
 * Tests for ads, achievements, saved prefs, the debug HUD and several small behaviours, all
 * without loading a scene. Each test builds its components through Spawn, which sets fields before
 * the object is activated, so Awake already sees them. Tests then advance simulated time with
 * Engine.Run and check results through return values, callbacks or the captured console via Log
 * and Count. Every test gets the fresh state and empty prefs that the EngineTest constructor sets
 * up.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Keys = PlayerPrefsExt.PrefKeys;

/// <summary>
/// Jobs 8, 10, 11, 12 and 13 of shared/jobs.md: the parts that need no scene.
/// </summary>
public class PartTests : EngineTest {
	/// <summary>
	/// The setup lambda runs while the object is still inactive, so useDummy is already set when
	/// AdsManager's Awake runs.
	/// </summary>
	static AdsManager Ads(bool dummy) {
		return Spawn<AdsManager>(ads => ads.useDummy = dummy);
	}

	[Fact]
	public void InterstitialsComeEveryNthCallAndRunTheirCallbacks() {
		// Every call passes true to its callback, even after disableAds, while the log shows
		// exactly one interstitial over the whole test.
		AdsManager ads = Ads(false);
		List<bool> results = new List<bool>();
		ads.ShowPauseGameAds(results.Add);
		ads.ShowPauseGameAds(results.Add);
		Assert.Equal(new[] { true, true }, results);
		Assert.DoesNotContain("HZInterstitialAd show", Log);
		ads.ShowPauseGameAds(results.Add);
		Assert.Equal(new[] { true, true, true }, results);
		ads.ShowVideo(() => { });
		ads.endGameFrequency = 2;
		ads.ShowMissionEndAds(results.Add);
		Heyzap.HZIncentivizedAd.Show();
		Assert.Equal(new[] { true, true, true, true }, results);
		ads.ShowBanner();
		ads.HideBanner();
		Assert.Contains("Heyzap > banner at bottom", Log);
		Assert.Contains("Heyzap > banner destroyed", Log);
		// With ads disabled, the mission-end callback still fires with true, and the interstitial
		// count stays at one.
		ads.disableAds = true;
		ads.ShowMissionEndAds(results.Add);
		Assert.Equal(new[] { true, true, true, true, true }, results);
		Assert.Equal(1, Count("HZInterstitialAd show"));
	}

	[Fact]
	public void RewardVideoRewardsIsRefetchedAndTheBonusIsKept() {
		AdsManager ads = Ads(false);
		// Showing a video rewards at once and clears readiness. After repeatVideoFetch seconds,
		// plus a 0.1 margin, onVideoAdEnabled has announced false and then true.
		Assert.True(ads.isVideoAdReady);
		List<bool> announced = new List<bool>();
		ads.onVideoAdEnabled += announced.Add;
		bool rewarded = false;
		ads.ShowVideo(() => rewarded = true);
		Assert.True(rewarded);
		Assert.False(ads.isVideoAdReady);
		Engine.Run(ads.repeatVideoFetch + 0.1f);
		Assert.Equal(new[] { false, true }, announced);
		rewarded = false;
		// The reward is withheld for a video that was not watched to the end. The flag is restored
		// right after the call, so the rest of the test runs with completed views.
		Heyzap.HZIncentivizedAd.watchedToEnd = false;
		ads.ShowVideo(() => rewarded = true);
		Heyzap.HZIncentivizedAd.watchedToEnd = true;
		Assert.False(rewarded);
		// After Engine.Reset, a new AdsManager reads 150 again, so the bonus is kept outside the
		// component.
		ads.ProgressVideoBonus();
		Assert.Equal(150, ads.currentVideoBonus);
		Engine.Reset();
		Assert.Equal(150, Ads(false).currentVideoBonus);
	}

	[Fact]
	public void GameplayVideoComesEveryIntervalOfRealTime() {
		AdsManager ads = Ads(false);
		ads.gameplayAdsRepeatInterval = 10f;
		// With timeScale at 0 the interval still passes, so it is measured in real time: nothing
		// shows at 9.9 s, and a video shows by 10.1 s.
		Time.timeScale = 0f;
		Engine.Run(9.9f);
		Assert.DoesNotContain("HZVideoAd show", Log);
		Engine.Run(0.2f);
		Assert.Contains("HZVideoAd show", Log);
	}

	[Fact]
	public void DummyHandlerClosesAtOnceAndRewards() {
		// The dummy handler answers synchronously: mission end closes with true, and the video
		// rewards at once and leaves the ad not ready.
		AdsManager ads = Ads(true);
		bool? closed = null;
		ads.ShowMissionEndAds(result => closed = result);
		Assert.True(closed);
		bool rewarded = false;
		ads.ShowVideo(() => rewarded = true);
		Assert.True(rewarded);
		Assert.False(ads.isVideoAdReady);
	}

	//-------------------------------------------------
	[Fact]
	public void OnlyCompletionIsSavedAndItSurvivesResetAndRestart() {
		// One step followed by Reset drops progress to 0. Two steps complete the achievement, and
		// Reset keeps it complete. LoadPrefs reads the saved file back, so a new achievement with
		// the same key starts complete.
		Achievement a = Spawn<Achievement>(set => { set.count = 2; set.linkedPrefKey = Keys.Achievement3; });
		a.Step();
		a.Reset();
		Assert.Equal(0, a.progress);
		a.Step();
		a.Step();
		a.Reset();
		Assert.True(a.complete);
		Engine.Reset();
		PlayerPrefsExt.LoadPrefs();
		Achievement again = Spawn<Achievement>(set => { set.count = 2; set.linkedPrefKey = Keys.Achievement3; });
		again.Reset();
		Assert.True(again.complete);
	}

	[Fact]
	public void MarkAchievementCompleteMatchesTheFreeOrTheProId() {
		// Only b has a linked pref key. Each achievement is matched by either its pro id or its
		// free id.
		Achievement a = Spawn<Achievement>(set => { set.count = 1; set.iOSIDFree = "free.a"; set.iOSIDPro = "pro.a"; });
		Achievement b = Spawn<Achievement>(set => { set.count = 1; set.iOSIDFree = "free.b"; set.iOSIDPro = "pro.b"; set.linkedPrefKey = Keys.Achievement1; });
		GameManager game = Spawn<GameManager>(set => set.achievements = new[] { a, b });
		game.MarkAchievementComplete("pro.a");
		Assert.True(a.complete && !b.complete);
		game.MarkAchievementComplete("free.b");
		Assert.True(b.complete);
	}

	[Fact]
	public void PrefsAreKeptInTheFileAndAnnouncedOnLoad() {
		// After a save and Engine.Reset, LoadPrefs raises onPrefChanged once per stored key, Music
		// before Highscore. A key never stored returns the default it is given, 7 here.
		PlayerPrefsExt.SetInt(Keys.Highscore, 42);
		PlayerPrefsExt.SetBool(Keys.Music, false);
		PlayerPrefsExt.SavePrefs();
		Engine.Reset();
		List<string> changes = new List<string>();
		PlayerPrefsExt.PrefChanged record = (key, value) => changes.Add(key + "=" + value);
		PlayerPrefsExt.onPrefChanged += record;
		PlayerPrefsExt.LoadPrefs();
		PlayerPrefsExt.onPrefChanged -= record;
		Assert.Equal(new[] { "Music=False", "Highscore=42" }, changes);
		Assert.False(PlayerPrefsExt.GetBool(Keys.Music, true));
		Assert.Equal(7, PlayerPrefsExt.GetInt(Keys.BestTime, 7));
	}

	//-------------------------------------------------
	static DebugHUD Hud(bool silent, bool withLabel) {
		// The Text child with its UILabel is attached before activation, so the HUD can find it in
		// Awake.
		return Spawn<DebugHUD>(hud => {
			hud.silent = silent;
			if (withLabel)
				new GameObject("Text").AddComponent<UILabel>().transform.parent = hud.transform;
		});
	}

	[Fact]
	public void DebugHudShowsTheLatestLineOfEachCategoryAndTheFps() {
		// Only the latest line of each category stays: "first" is replaced by "second", and "net"
		// shows "up". The expected set also holds one empty line.
		UILabel label = Hud(false, true).GetComponentInChildren<UILabel>();
		DebugHUD.Log("first");
		DebugHUD.Log("second");
		DebugHUD.Log("net", "up");
		Assert.Equal(new[] { "", "second", "up" }, Sorted(label.text));
		Engine.Run(0.6f);
		Assert.Contains("30.00 FPS", Sorted(label.text));
	}

	/// <summary>
	/// Sorting the split lines makes the assertions independent of the order the HUD joins them in.
	/// </summary>
	static string[] Sorted(string text) {
		string[] lines = text.Split('\n');
		System.Array.Sort(lines);
		return lines;
	}

	[Fact]
	public void SilentHudIsDestroyedAndOneWithoutLabelLogsItsError() {
		// A silent HUD destroys itself during Spawn, and Unity's overloaded == reports a destroyed
		// object as null.
		Assert.True(Hud(true, true) == null);
		DebugHUD blind = Hud(false, false);
		Assert.Contains("Error: DebugHUD > GuiText component not found", Log);
		Assert.DoesNotContain("Exception", Log);
		Assert.False(blind.gameObject.activeSelf);
	}

	//-------------------------------------------------
	[Fact]
	public void DisableAfterTimeoutHidesItsObjectAndRestartsWhenEnabled() {
		// With a timeout of 1 s, the object is still active at 0.9 s and hidden by 1.1 s.
		// Re-enabling it restarts the count.
		GameObject toast = Spawn<DisableAfterTimeout>(d => d.timeout = 1f).gameObject;
		Engine.Run(0.9f);
		Assert.True(toast.activeSelf);
		Engine.Run(0.2f);
		Assert.False(toast.activeSelf);
		toast.SetActive(true);
		Engine.Run(0.9f);
		Assert.True(toast.activeSelf);
	}

	[Fact]
	public void RotatorTurnsDegreesPerSecondAboutItsAxis() {
		// At 90 degrees per second about y, one second turns forward from (0,0,1) to (1,0,0),
		// checked to 3 decimals.
		GameObjectRotator rotator = Spawn<GameObjectRotator>(r => { r.speed = 90f; r.axis = new Vector3(0f, 1f, 0f); });
		Engine.Run(1f);
		Vector3 facing = rotator.transform.rotation * Vector3.forward;
		Assert.Equal(1f, facing.x, 3);
		Assert.Equal(0f, facing.z, 3);
	}

	[Fact]
	public void VisibilityFollowsEditionAndPlatform() {
		Assert.False(Spawn<HideInFree>().gameObject.activeSelf);
		Assert.True(Spawn<HideInPro>().gameObject.activeSelf);
		// Setting show to false inverts the rule, and a platform other than Android leaves the
		// object active.
		Assert.False(Spawn<PlatformSpecific>(p => p.platform = RuntimePlatform.Android).gameObject.activeSelf);
		Assert.True(Spawn<PlatformSpecific>(p => { p.platform = RuntimePlatform.Android; p.show = false; }).gameObject.activeSelf);
		Assert.True(Spawn<PlatformSpecific>(p => p.platform = RuntimePlatform.LinuxPlayer).gameObject.activeSelf);
	}

	[Fact]
	public void PlayerBleatsAtOnceThenEveryFrequency() {
		// The first bleat plays on spawn and the next after frequency seconds: still one at 1.9 s,
		// two by 2.1 s.
		Spawn<PlayerBeeMee>(p => {
			p.gameObject.AddComponent<AudioSource>();
			p.sounds = new[] { new AudioClip { name = "Baa" } };
			p.frequency = 2f;
		});
		Assert.Equal(1, Count("play Baa"));
		Engine.Run(1.9f);
		Assert.Equal(1, Count("play Baa"));
		Engine.Run(0.2f);
		Assert.Equal(2, Count("play Baa"));
	}
}
