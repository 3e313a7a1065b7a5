using UnityEngine;

/// <summary>
/// Leaderboard settings by rank type: 0 score and 1 distance of Normal mode, 2 score and 3 distance of
/// Running mode. Distances are sent as metres x 100.
/// </summary>
public class DCConst {
	static readonly string[] leaderboardIds = {
		"leaderboard_score", "leaderboard_distance", "leaderboard_running_score", "leaderboard_running_distance" };
	static readonly string[] leaderboardNames = {
		"rankScore", "rankDistance", "rankRunningScore", "rankRunningDistance" };

	public static string GetLeaderID(int rankType) {
		return leaderboardIds[rankType];
	}

	public static string GetLeaderboardName(int rankType) {
		return Localization.Get(leaderboardNames[rankType]);
	}

	static bool IsDistance(int rankType) {
		return rankType == 1 || rankType == 3;
	}

	/// <summary>
	/// Applied to the board value after the multiplier: a distance of 1234 shows "12.34m".
	/// </summary>
	public static string GetScoreFormat(int rankType) {
		return IsDistance(rankType) ? "{0:0.00}m" : "{0:0}";
	}

	public static float GetScoreMultiplierFromLeaderboard(int rankType) {
		return IsDistance(rankType) ? 0.01f : 1f;
	}
}
