using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;
using Keys = PlayerPrefsExt.PrefKeys;

/// <summary>
/// Jobs 1 to 7, 9 and 14 of shared/jobs.md, through the example's scenes and frames.
/// </summary>
public class GameTests : EngineTest {
	[Fact]
	public void BootLoadsPrefsFirstKeepsTheRootAndEntersTheMenu() {
		PlayerPrefs.SetString("Music", "False");
		PlayerPrefs.Save();
		Boot();
		Assert.True(Find<MenuState>().isActive);
		Assert.True(GameRoot.instance != null);
		Assert.False(GameRoot.Sound.isMusicEnabled);
		Assert.DoesNotContain("HZInterstitialAd show", Log);
		Engine.Run(3f);
		Assert.Contains("HZInterstitialAd show", Log);
	}

	[Fact]
	public void StateSceneWithoutRootGoesToSceneZeroFirst() {
		SceneManager.LoadScene(Config.MenuLevelIndex);
		Engine.Run(0.2f);
		Assert.True(GameRoot.instance != null);
		Assert.True(Find<MenuState>().isActive);
	}

	[Fact]
	public void MapChoiceShowsLoadingHidesButtonsAndLoadsTheGame() {
		Boot();
		MenuState menu = Find<MenuState>();
		menu.gameObject.SendMessage("PlayNight");
		Assert.Equal(GameManager.MapType.Night, GameRoot.Game.selectedMap);
		Assert.True(menu.loadingLabel.activeSelf);
		Assert.All(menu.hideOnLoading, button => Assert.False(button.activeSelf));
		menu.OnLoadingLabelShown();
		Engine.Frame();
		Assert.True(Find<GameState>() != null);
	}

	[Fact]
	public void MenuLabelAndLockFollowTheHighscore() {
		Boot();
		UILabel best = GameObject.Find("BestScore").GetComponent<UILabel>();
		UIButton night = GameObject.Find("Night").GetComponent<UIButton>();
		Assert.Equal("Best: 0", best.text);
		PlayerPrefsExt.SetInt(Keys.Highscore, 49);
		Assert.Equal("Best: 49", best.text);
		Assert.False(night.isEnabled);
		Assert.True(GameObject.Find("NightLocked") != null);
		PlayerPrefsExt.SetInt(Keys.Highscore, 50);
		Assert.True(night.isEnabled);
		Assert.True(GameObject.Find("NightLocked") == null);
		night.gameObject.SetActive(false);
		PlayerPrefsExt.SetInt(Keys.Highscore, 49);
		night.gameObject.SetActive(true);
		Assert.False(night.isEnabled);
		Find<MenuState>().OnLoadingLabelShown();
		Engine.Frame();
		PlayerPrefsExt.SetInt(Keys.Highscore, 60);
		Assert.Equal("Best: 49", best.text);
	}

	[Fact]
	public void GameSceneAppliesTheMapSpawnsThePlayerAndTheCameraFollows() {
		StartRound(night: true);
		GameState state = Find<GameState>();
		Assert.Equal("NightSky", RenderSettings.skybox.name);
		Assert.Equal(new Color(0.05f, 0.05f, 0.2f), RenderSettings.fogColor);
		Assert.Equal(new Color(0.2f, 0.2f, 0.4f), RenderSettings.ambientLight);
		Assert.True(GameObject.Find("Torches") != null && GameObject.Find("Beach") == null);
		AudioSource music = state.GetComponent<AudioSource>();
		Assert.True(music.isPlaying && music.loop && music.clip.name == "NightMusic");
		Assert.Equal(new Vector3(0f, 1f, 0f), state.player.transform.position);
		Assert.Same(state.player.transform, state.joystick.XAxisTransform);
		Assert.Same(state.player.transform, state.joystick.YAxisTransform);
		Assert.Contains("play Baa on Goat(Clone)", Log.Replace("Meh", "Baa"));
		state.player.transform.position = new Vector3(5f, 1f, 0f);
		Engine.Frame();
		Assert.Equal(new Vector3(5f, 4f, -8f), state.goatCamera.transform.position);
	}

	[Fact]
	public void EnteringTheGameStartsATimedRound() {
		PlayerPrefsExt.SetBool(Keys.Achievement0, true);
		StartRound();
		GameState state = Find<GameState>();
		Assert.Equal(0, state.score);
		Assert.Equal("02:59", state.timeLeft);
		Assert.Equal(new[] { true, false, false }, GameRoot.Game.achievements.Select(a => a.complete));
		Assert.Contains("HZInterstitialAd show", Log);
		Engine.Run(60f);
		Assert.Equal("01:59", state.timeLeft);
	}

	[Fact]
	public void HardHitsScoreStepAchievementsAndPlaceEffects() {
		StartRound();
		GameState state = Find<GameState>();
		UILabel label = state.achievementLabel;
		Hit("Crate2");
		Assert.Equal(10, state.score);
		Assert.Equal("Crate Crusher: 1/3", label.text);
		Assert.Contains("add effect: Splinters(Clone) at (-1.00, 1.00, 5.00)", Log);
		Hit("Crate1");
		Hit("Crate3");
		Assert.Equal("Crate Crusher Complete!", label.text);
		Assert.True(PlayerPrefsExt.GetBool(Keys.Achievement0));
		Assert.Contains("Leaderboard > apply achievement", Log);
		Hit("Crate1");
		Assert.Equal(40, state.score);
		Assert.Equal("Crate Crusher Complete!", label.text);
		Engine.Run(3.1f);
		Assert.False(label.gameObject.activeSelf);
		Hit("Bottle", 0.00005f);
		Assert.Equal(40, state.score);
	}

	[Fact]
	public void CollisionSoundsFollowTheMaterialAtMostTwoAFrame() {
		StartRound();
		Hit("Crate1");
		Hit("Bottle");
		Hit("Palm");
		Assert.Contains("play WoodKnock at (2.00, 0.00, 5.00)", Log);
		Assert.Contains("play Thud at (3.00, 0.00, -4.00)", Log);
		Assert.DoesNotContain("at (6.00, 0.00, 2.00)", Log);
		Engine.Frame();
		Hit("Seashell", 0.0005f);
		Assert.DoesNotContain("at (-6.00, 0.00, 2.00)", Log);
		Hit("Palm");
		Assert.Contains("play Thud at (6.00, 0.00, 2.00)", Log);
		Assert.Equal(70, Find<GameState>().score);
	}

	[Fact]
	public void RoundEndSavesABeatenHighscoreAndRestartsOrReturns() {
		StartRound();
		GameState state = Find<GameState>();
		Hit("Palm");
		int finalScore = -1;
		GameRoot.Game.onGameEnd += score => finalScore = score;
		Engine.Run(Config.GameplayTimer);
		Assert.True(GameRoot.Game.gameEnded);
		Assert.Equal(20, finalScore);
		Assert.Equal(20, state.highScore);
		Assert.True(state.endGamePopup.activeSelf);
		Assert.Equal(3, Count("HZInterstitialAd show"));
		state.OnRestartLevel();
		Engine.Run(Config.GameplayTimer + 1f);
		Assert.Equal(20, Find<GameState>().highScore);
		Find<GameState>().OnRestartLevel();
		Engine.Run(0.1f);
		int ads = Count("HZInterstitialAd show");
		Find<GameState>().OnRestartLevel();
		Engine.Run(0.1f);
		Assert.Equal(ads + 2, Count("HZInterstitialAd show"));
		Find<GameState>().OnReturnToMenu();
		Engine.Run(0.1f);
		Assert.True(Find<MenuState>().isActive);
		Assert.Empty(Object.FindObjectsOfType<GameState>());
	}

	[Fact]
	public void MusicSwitchIsSavedAndObeyedByTheNextGameScene() {
		Boot();
		GameRoot.Sound.SwitchMusicState();
		Assert.False(GameRoot.Sound.isMusicEnabled);
		Assert.Equal("False", PlayerPrefs.GetString("Music"));
		Find<MenuState>().PlayDaytime();
		Find<MenuState>().OnLoadingLabelShown();
		Engine.Frame();
		Assert.False(Find<GameState>().GetComponent<AudioSource>().isPlaying);
		PlayerPrefsExt.SetBool(Keys.Music, true);
		Assert.True(GameRoot.Sound.isMusicEnabled);
	}

	[Fact]
	public void MenuExtrasOpenTheUrlAndReachLeaderboardAndAds() {
		Boot();
		MenuState menu = Find<MenuState>();
		menu.OnGoProPressed();
		Assert.Contains("Application > open URL http://google.com", Log);
		menu.OnHighscorePressed();
		Assert.Contains("Leaderboard > show leaderboard not implemented", Log);
		menu.OnTestAds();
		menu.OnMoreAds();
		Assert.Contains("HZInterstitialAd show", Log);
	}
}
