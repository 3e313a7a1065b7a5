using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Cloud save of the user data in Play Games saved games: one snapshot, which each save replaces.
/// </summary>
public class SaveGameManager : MonoBehaviour {
	public static SaveGameManager Instance;

	const string snapshotName = "userData";

	void Awake () {
		if (Instance != null || !StartFlag.isStart) {
			Destroy (gameObject);
			return;
		}
		Instance = this;
		GooglePlaySavedGamesManager.ActionGameSaveResult += OnGameSaveResult;
		GooglePlaySavedGamesManager.ActionGameSaveLoaded += OnGameSaveLoaded;
	}

	void OnDestroy () {
		if (Instance == this) {
			GooglePlaySavedGamesManager.ActionGameSaveResult -= OnGameSaveResult;
			GooglePlaySavedGamesManager.ActionGameSaveLoaded -= OnGameSaveLoaded;
		}
	}

	/// <summary>
	/// The asking dialog is hidden first, so the cover screenshot taken at the end of the frame shows
	/// the game without it.
	/// </summary>
	public void ActionNewGameSaveRequest (GameObject dialog) {
		if (dialog != null) {
			dialog.SetActive (false);
		}
		StartCoroutine (SaveSnapshot ());
	}

	IEnumerator SaveSnapshot () {
		yield return new WaitForEndOfFrame ();
		Texture2D screenshot = new Texture2D (Screen.width, Screen.height);
		GooglePlaySavedGamesManager.Instance.CreateNewSnapshot (snapshotName, DateTime.Now.ToString ("yyyy-MM-dd HH:mm"),
			screenshot, DCFileManager.Serialize (DataClass.Instance.userData));
	}

	void OnGameSaveResult (GP_SpanshotLoadResult result) {
		ToasterMessage.Instance.SetSimpleMessage (Localization.Get (result.IsSucceeded ? "saveComplete" : "cloudSaveFailed"), string.Empty);
	}

	/// <summary>
	/// Reads the cloud save back and offers it in the load dialog, which replaces the user data when
	/// accepted.
	/// </summary>
	public void LoadSnapshot () {
		GooglePlaySavedGamesManager.Instance.LoadSpanshotByName (snapshotName);
	}

	void OnGameSaveLoaded (GP_SpanshotLoadResult result) {
		if (!result.IsSucceeded) {
			ToasterMessage.Instance.SetSimpleMessage (Localization.Get ("cloudLoadFailed"), string.Empty);
			return;
		}
		UserData data = DCFileManager.Deserialize<UserData> (result.Snapshot.stringData);
		DialogueLoad dlg = PrefabProvider.Instance.InstancePrefab ("dlgLoad").GetComponent<DialogueLoad> ();
		dlg.Init (result.Snapshot.meta.CoverImageUrl, data);
	}
}
