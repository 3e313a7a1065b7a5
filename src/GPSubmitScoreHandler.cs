using UnityEngine;
using System;

/// <summary>
/// Submits one score to the leaderboard of a rank type and passes on whether the service took it.
/// </summary>
public class GPSubmitScoreHandler {
	protected int rankType;
	Action<bool> handler;

	public static GPSubmitScoreHandler NewGPSubmitScoreHandler(int rankType, Action<bool> handler) {
		GPSubmitScoreHandler submit = new GPSubmitScoreHandler();
		submit.rankType = rankType;
		submit.handler = handler;
		return submit;
	}

	public void SubmitScore(long score) {
		GooglePlayManager.ActionScoreSubmited += OnScoreSubmited;
		GooglePlayManager.Instance.SubmitScoreById(DCConst.GetLeaderID(rankType), score);
	}

	void OnScoreSubmited(GP_LeaderboardResult result) {
		// Results of other boards belong to other handlers.
		if (result.LeaderboardId != DCConst.GetLeaderID(rankType)) return;
		GooglePlayManager.ActionScoreSubmited -= OnScoreSubmited;
		Submitted(result.IsSucceeded);
	}

	protected virtual void Submitted(bool success) {
		if (handler != null) {
			handler(success);
		}
	}
}
