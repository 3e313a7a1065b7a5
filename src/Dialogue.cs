/*
 * Runs a yes/no popup. Init fills the texts, buttons, icon and sounds. Button clicks and the
 * optional auto-close countdown both end in ButtonActSelect, which plays the chosen sound, calls
 * the handler with the option and then removes the popup. Option 0 is yes and any other value is
 * no.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Dialogue : DCAnimateClose {
	public Text titleText;
	public Text messageText;
	public Text yesText;
	public Text noText;
	public Text autoText;
	public GameObject yesBtn;
	public GameObject noBtn;
	public Image iconImage;
	
	string noSound;
	string yesSound;
	
	Action<int> selectAction;
	
	float autoTime = 0;
	
	/// <summary>
	/// Sounds fall back to click on each enable, so a reused popup does not keep sound names from
	/// an earlier Init.
	/// </summary>
	void OnEnable () {
		DCUtility.soundPopAtOrigin("pop", false);
		noSound = yesSound = "click";
	}
	
	// Update is called once per frame
	void Update () {
		// The countdown shows whole seconds and selects option 1 when it reaches zero, so an
		// auto-closed popup answers no.
		if (autoTime > 0) {
			autoTime -= Time.deltaTime;
			if (autoText != null){
				autoText.text = Mathf.Round(autoTime).ToString();
			}
			if (autoTime <= 0) {
				ButtonActSelect(1);
			}
		}
	}
	
	/// <summary>
	/// The colour is applied after Init and only when an icon is shown.
	/// </summary>
	public void InitWithColor(string title, Sprite iconSprite, string message, string yesCaption, string noCaption, Action<int> handler, Color spriteColor, bool autoClose=false, string yesSoundName = "", string noSoundName = ""){
		Init(title, iconSprite, message, yesCaption, noCaption, handler, autoClose, yesSoundName, noSoundName);
		if (iconSprite != null) {
			iconImage.color = spriteColor;
		}
	}

	public void Init(string title, Sprite iconSprite, string message, string yesCaption, string noCaption, Action<int> handler, bool autoClose=false, string yesSoundName = "", string noSoundName="") {
		if (titleText != null) {
			titleText.text = title;
		}
		
		messageText.text = message;
		selectAction = handler;
		
		// no Caption 이 비어있으면 yes No 버튼을 하나만 보이도록 한다. Null이 입력된 경우에 대한 처리
		
		if (string.IsNullOrEmpty(yesCaption)){
			yesBtn.SetActive(false);
		} else {
			yesBtn.SetActive(true);
			yesText.text = yesCaption;
		}
		if (string.IsNullOrEmpty(noCaption)){
			noBtn.SetActive(false);
		} else {
			noBtn.SetActive(true);
			noText.text = noCaption;
		}
		
		if (iconSprite == null) {
			iconImage.gameObject.SetActive(false);
		} else {
			iconImage.gameObject.SetActive(true);
			iconImage.sprite = iconSprite;

			if (iconImage.preserveAspect == false) {
				iconImage.SetNativeSize();	
			}

		}
		
		if (!string.IsNullOrEmpty(yesSoundName)) {
			yesSound = yesSoundName;
		}
		if (!string.IsNullOrEmpty(noSoundName)) {
			noSound = noSoundName;
		}
		
		// Auto-close gives five seconds. The counter's parent object is shown only while
		// auto-close is on.
		autoTime = autoClose ? 5 : 0;
		if (autoText != null){
			autoText.transform.parent.gameObject.SetActive(autoClose);
			autoText.text = autoTime.ToString();
		}
	}
	
	/// <summary>
	/// Does nothing while the inherited isQuit or isKill flag is set. The handler runs before the
	/// popup is removed, and without a GameObjectProvider the popup is only deactivated.
	/// </summary>
	public void ButtonActSelect(int selectOption) {
		if (isQuit || isKill) return;
		
		DCUtility.soundPopAtOrigin(selectOption==0? yesSound : noSound, false);
		 
		if (selectAction != null) {
			selectAction(selectOption);
		}
		
		if (GameObjectProvider.Instance == null) {
			gameObject.SetActive(false);
		} else {
			GameObjectProvider.Instance.KillObject(gameObject);
		}
	}
}
