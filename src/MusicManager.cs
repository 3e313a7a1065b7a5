using UnityEngine;

/// <summary>
/// Owns the music's AudioSource (on a hidden object made at first use) and fades its volume.
/// </summary>
public class MusicManager : MonoBehaviour {
	static MusicManager instance;

	AudioSource source;
	float targetVolume;
	float fadeSpeed;

	/// <summary>
	/// Moves the music volume to volume over fade real seconds; 0 sets it at once.
	/// </summary>
	public static void setVolume(float volume, float fade) {
		if (instance == null) {
			GameObject go = new GameObject("MusicManager");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<MusicManager>();
			instance.source = go.AddComponent<AudioSource>();
			instance.source.loop = true;
		}
		instance.targetVolume = volume;
		if (fade <= 0f) instance.source.volume = volume;
		else instance.fadeSpeed = Mathf.Abs(volume - instance.source.volume) / fade;
	}

	void Update() {
		source.volume = Mathf.MoveTowards(source.volume, targetVolume, fadeSpeed * Time.unscaledDeltaTime);
	}
}
