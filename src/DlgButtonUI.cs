using UnityEngine;
using System;

/// <summary>
/// A dialog of plain choice buttons (the "pause" and "pauseInGame" dialogs); each button sends its
/// index to ButtonActSelect. The game is paused while it is open.
/// </summary>
public class DlgButtonUI : MonoBehaviour {
	Action<int> selectAction;
	bool isAnswered;

	void OnEnable () {
		GameControl.PauseGame();
	}

	void OnDisable () {
		GameControl.ResumeGame();
	}

	public void Init (Action<int> handler) {
		selectAction = handler;
		isAnswered = false;
	}

	/// <summary>
	/// Only the first choice is handed on; the dialog then goes away.
	/// </summary>
	public void ButtonActSelect (int selectNum) {
		if (isAnswered) return;
		isAnswered = true;

		DCUtility.soundPopAtOrigin("click", false);
		if (selectAction != null) {
			selectAction(selectNum);
		}
		GameObjectProvider.Instance.KillObject(gameObject);
	}
}
