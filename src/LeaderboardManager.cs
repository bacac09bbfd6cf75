/*
 * Placeholder leaderboard hooks. Both methods only log a warning and return.
 */
using UnityEngine;

public class LeaderboardManager : MonoBehaviour {
	public void ShowLeaderboardUI() {
		Debug.LogWarning("Leaderboard > show leaderboard not implemented");
	}

	public void ApplyAchievement(string achievementId) {
		Debug.LogWarning("Leaderboard > apply achievement not implemented");
	}
}
