/*
 * Shows a saved game for loading. Init stores the save data and fetches its screenshot. Option 0
 * installs that data as the current user data and sends GB_LOAD to the game's state machine, while
 * option 1 only closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using System.Collections;

public class DialogueLoad : DCAnimateClose {
	UserData data;
	string noSound;
	string yesSound;

	public Image screenshot;
	public DCTab screenLoadTab;
	public Text conquestAreaText;
	public Text coinText;
	public Text catText;
	public Text leafText;
	public Text gemText;
	
	void OnEnable () {
		DCUtility.soundPop(this.gameObject, "pop", false);
		noSound = yesSound = "click";
	}
	
	public void Init (string screenShotURL, UserData data) {
		this.data = data;
		// Any version above 0 stops here with a native dialog and the screenshot is not fetched.
		// The dialog's answer either opens the store page or quits.
		if (data.version > 0) {
			AndroidDialog dialog = AndroidDialog.Create("Version Error", "Save file version mismatch.\n Please upgrade this game");
			dialog.ActionComplete += OnDialogClose;
			return;
		}
		screenLoadTab.TabSelect (0);
		StartCoroutine(LoadSnapshot(screenShotURL));
	}
	
	void OnDialogClose (AndroidDialogResult result) {
		switch (result) {
		case AndroidDialogResult.YES:
			Application.OpenURL ("market://details?id=kr.co.lanvomex.pixelArchery");
			return;
		case AndroidDialogResult.NO:
			Application.Quit();
			return;
		}
	}
	
	public void ButtonActSelect(int selectOption) {
		DCUtility.soundPopAtOrigin(selectOption==0? yesSound : noSound, false);
		if(selectOption == 0) {
			// If storing the data throws, the game quits and GB_LOAD is never sent.
			try {
				DCFileData df = DCFileManager.getFileData("userData");
				df.FileBody = this.data;
				DataClass.Instance.userData = df.FileBody as UserData;
			} catch {
				Application.Quit();
				return;
			}
			
			GameControl.Instance.fsm.SendEvent ("GB_LOAD");
			GameObjectProvider.Instance.KillObject(gameObject);
		}
		if(selectOption == 1) {
			GameObjectProvider.Instance.KillObject (gameObject);
		}
	}

	/// <summary>
	/// Tab 0 shows while the download runs; tab 1 is selected once the screenshot is ready. A failed
	/// download leaves tab 0.
	/// </summary>
	IEnumerator LoadSnapshot(string url) {
		WWW www = new WWW(url);
		yield return www;
		if (!string.IsNullOrEmpty(www.error)) {
			www.Dispose();
			yield break;
		}
		// The pivot is the bottom-left corner, at 48 pixels per unit.
		Sprite spr = Sprite.Create (www.texture, 
		                     new Rect (0, 0, www.texture.width, www.texture.height),
      		                 new Vector2 (0f, 0f), 48);
		screenshot.sprite = spr;
		www.Dispose();
		
		screenLoadTab.TabSelect (1);
	}
}
