using System;
using UnityEngine;

/// <summary>
/// The player's settings, kept in the "setting" file across starts. Only the first instance
/// survives; it reads the file when it wakes and applies the language and music volume.
/// </summary>
public class SettingData : MonoBehaviour {
	public static SettingData Instance;

	public int rankDisplayType;
	public float effectVolume = 1f;
	public float musicVolume = 1f;
	public string language = "english";

	[NonSerialized]
	public DCAction<string> OnSettingChange;

	void Awake() {
		if (Instance != null) {
			Destroy(gameObject);
			return;
		}
		Instance = this;

		DCFileManager.readFileBodyTo("setting", this);
		Localization.language = language;
		MusicManager.setVolume(musicVolume, 0f);
	}

	public void SaveSetting() {
		DCFileManager.writeCacheFile("setting");
	}
}
