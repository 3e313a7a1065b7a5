using UnityEngine;

/// <summary>
/// Sends today's bests to the leaderboards, one rank type after another.
/// </summary>
public class ScoreUpload : MonoBehaviour {
	public static ScoreUpload Instance;

	void Awake () {
		if (Instance != null || !StartFlag.isStart) {
			Destroy (gameObject);
			return;
		}
		Instance = this;
	}

	/// <summary>
	/// Uploads from this rank type to the last (3); each next one starts when the previous is answered.
	/// </summary>
	public void UploadScore (int rankType) {
		if (rankType > 3) return;
		GPSubmitScoreHandler handler = GPSubmitScoreHandler.NewGPSubmitScoreHandler (rankType, (success) => UploadScore (rankType + 1));
		handler.SubmitScore (DataClass.Instance.userData.GetBestTodayScoreForLeaderboard (rankType));
	}
}
