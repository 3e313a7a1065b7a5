using UnityEngine;
using System;

/// <summary>
/// Sign-in to Play Games and its screens. The sign-in result goes to the caller and to the
/// achievement manager.
/// </summary>
public class SocialManager : MonoBehaviour {
	public static SocialManager Instance;

	// Boards loaded at sign-in hold the entries around the player, as many as the service gives.
	const int loadCount = 25;

	Action<bool> signAction;

	void Awake () {
		if (Instance != null || !StartFlag.isStart) {
			Destroy (gameObject);
			return;
		}
		Instance = this;
		GooglePlayConnection.ActionConnectionResultReceived += OnConnectionResult;
	}

	void OnDestroy () {
		if (Instance == this) {
			GooglePlayConnection.ActionConnectionResultReceived -= OnConnectionResult;
		}
	}

	/// <summary>
	/// Starts the sign-in; action gets its result.
	/// </summary>
	public void SignToSocialAction (Action<bool> action) {
		signAction = action;
		GooglePlayConnection.instance.connect ();
	}

	void OnConnectionResult (GooglePlayConnectionResult result) {
		Action<bool> action = signAction;
		signAction = null;
		if (action != null) {
			action (result.IsSuccess);
		}
		if (DCAchievementManager.Instance != null) {
			DCAchievementManager.Instance.OnSocialIsLoginOK (result.IsSuccess);
		}
	}

	/// <summary>
	/// Loads today's board of every rank type.
	/// </summary>
	public void LoadLeaderboard () {
		for (int i = 0; i < 4; i++) {
			GooglePlayManager.Instance.LoadPlayerCenteredScores (DCConst.GetLeaderID (i), GPBoardTimeSpan.TODAY, GPCollectionType.GLOBAL, loadCount);
		}
	}

	public bool CheckConnection () {
		return GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED;
	}

	/// <summary>
	/// Opens the board of the rank type the rank list shows.
	/// </summary>
	public void ShowLeaderboard () {
		GooglePlayManager.Instance.ShowLeaderBoardById (DCConst.GetLeaderID (SettingData.Instance.rankDisplayType));
	}

	public void ShowAchievement () {
		GooglePlayManager.Instance.ShowAchievementsUI ();
	}
}
