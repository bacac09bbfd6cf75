/*
 * Runs a timed round. StartGame resets the timer, the score and the achievements, and Update
 * counts the timer down and calls EndGame at zero. Each hit adds to the score, steps the matching
 * achievements and raises events. EndGame stores a new highscore through PlayerPrefsExt before
 * notifying listeners.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	public enum MapType {
		Daytime,
		Night
	}
	
	public delegate void HitDelegate(ScoringObject objectRef, int score);
	public delegate void AchievementDelegate(Achievement achievement);
	public delegate void GameEndDelegate(int finalScore);
	
	public event HitDelegate onHitScoringObject;
	public event AchievementDelegate onAchievementChange, onAchievementComplete;
	public event GameEndDelegate onGameEnd;
	
	public bool gameStarted { get; private set; }
	public bool gameEnded { get; private set; }
	public MapType selectedMap { get; private set; }
	public float timeLeft { get; private set; }
	public int score { get; private set; }
	public int highscore { get; private set; }

	public Achievement[] achievements;

	void Awake() {
		gameStarted = false;
		gameEnded = false;
	}

	// Update is called once per frame
	void Update () {
		if (!gameStarted) {
			return;
		}

		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0) {
			EndGame();
		}

		// The highscore is reread from prefs on every frame of a round, so EndGame compares
		// against the stored value. If the key is missing, GetInt stores 0.
		highscore = PlayerPrefsExt.GetInt(PlayerPrefsExt.PrefKeys.Highscore);
	}

	public void LoadGameLevel(int levelIdx) {
		Debug.Log("GameManager > LoadGameLevel(" + levelIdx + ")");
	}

	public void StartGame() {
		Debug.Log("GameManager > StartGame");

		// Calling StartGame while a round is still running shows mission-end ads before the
		// restart.
		if (gameStarted) {
			GameRoot.Ads.ShowMissionEndAds(null);
		}

		gameStarted = true;
		gameEnded = false;
		timeLeft = Config.GameplayTimer;
		score = 0;
		foreach (Achievement m in achievements) {
			m.Reset();
		}
	}

	public void EndGame() {
		Debug.Log("GameManager > EndGame");
		gameStarted = false;
		gameEnded = true;
		if (score > highscore) {
			PlayerPrefsExt.SetInt(PlayerPrefsExt.PrefKeys.Highscore, score);
			highscore = score;
		}

		if (onGameEnd != null) {
			onGameEnd(score);
		}
	}

	public void HitScoringObject(ScoringObject scoringObject) {
		// Only gameEnded is checked, so hits before the first StartGame still score.
		if (gameEnded || scoringObject == null) {
			return;
		}
		Debug.Log("GameManager > hit scoring object: " + scoringObject);
		int s = ScoringObject.GetScoreForObject(scoringObject.objectType);
		score += s;
		if (onHitScoringObject != null) {
			onHitScoringObject(scoringObject, s);
		}

		foreach (Achievement a in achievements) {
			foreach (ScoringObjectType type in a.scoringObjects) {
				if (type == scoringObject.objectType) {
					// A type listed twice in scoringObjects steps the achievement twice per hit,
					// until it completes.
					if (a.complete)
						continue;
					a.Step();
					if (onAchievementChange != null) {
						onAchievementChange(a);
					}

					// Step has already saved the completion. The leaderboard receives the
					// free-version id.
					if (a.complete && onAchievementComplete != null) {
						onAchievementComplete(a);
						GameRoot.Leaderboard.ApplyAchievement(a.id);
					}
				}
			}
		}
	}

	public void MarkAchievementComplete(string achievementId) {
		foreach (Achievement a in achievements) {
			// Either platform id matches. DoComplete sets progress to count and saves it.
			if (a.iOSIDFree == achievementId || a.iOSIDPro == achievementId)
				a.DoComplete();
		}
	}

	public void SelectMap(MapType map) {
		selectedMap = map;
	}

}
