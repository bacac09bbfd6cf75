using UnityEngine;

/// <summary>
/// Sits in scene 0 with the managers, keeps itself across scene loads and switches the states.
/// </summary>
public class GameRoot : MonoBehaviour {
	public static GameRoot instance { get; private set; }
	public static GameManager Game { get; private set; }
	public static AdsManager Ads { get; private set; }
	public static SoundManager Sound { get; private set; }
	public static LeaderboardManager Leaderboard { get; private set; }
	public static GameObject player { get; private set; }

	private static StateBase currentState;

	void Awake() {
		// Sits first on its object, so the prefs are loaded before any manager's Awake reads one.
		PlayerPrefsExt.LoadPrefs();
		instance = this;
		DontDestroyOnLoad(gameObject);
		Game = GetComponent<GameManager>();
		Ads = GetComponent<AdsManager>();
		Sound = GetComponent<SoundManager>();
		Leaderboard = GetComponent<LeaderboardManager>();
	}

	void Start() {
		Ads.ShowStartupAds();
		Application.LoadLevel(Config.MenuLevelIndex);
	}

	public static void SetState(StateBase state) {
		if (currentState != null) {
			currentState.LeaveState();
		}
		currentState = state;
		currentState.EnterState();
	}

	public static void SetPlayer(GameObject newPlayer) {
		player = newPlayer;
	}
}
