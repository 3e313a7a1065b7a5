using UnityEngine;
using System;

/// <summary>
/// Submits a score, then loads the board's scores of the time span around the player and hands the
/// board back, whether the submit was taken or not.
/// </summary>
public class GPSubmitScoreListHandler : GPSubmitScoreHandler {
	// The most entries the service returns in one load.
	const int maxResults = 25;

	Action<int, GPLeaderBoard, GPBoardTimeSpan> listHandler;
	GPBoardTimeSpan span;

	public static GPSubmitScoreListHandler NewGPSubmitScoreHandler(int rankType, Action<int, GPLeaderBoard, GPBoardTimeSpan> handler, GPBoardTimeSpan span) {
		GPSubmitScoreListHandler submit = new GPSubmitScoreListHandler();
		submit.rankType = rankType;
		submit.listHandler = handler;
		submit.span = span;
		return submit;
	}

	protected override void Submitted(bool success) {
		GooglePlayManager.ActionScoresListLoaded += OnScoresListLoaded;
		GooglePlayManager.Instance.LoadPlayerCenteredScores(DCConst.GetLeaderID(rankType), span, GPCollectionType.GLOBAL, maxResults);
	}

	void OnScoresListLoaded(GP_LeaderboardResult result) {
		if (result.LeaderboardId != DCConst.GetLeaderID(rankType)) return;
		GooglePlayManager.ActionScoresListLoaded -= OnScoresListLoaded;
		if (listHandler != null) {
			listHandler(rankType, GooglePlayManager.Instance.GetLeaderBoard(DCConst.GetLeaderID(rankType)), span);
		}
	}
}
