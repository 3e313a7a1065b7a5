using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Effect sounds. A clip is looked up once by its name in Resources; a name with no asset gets an
/// empty clip of that name. Nothing plays while SettingData.effectVolume is 0.
/// </summary>
public static class DCUtility {
	static AudioSource source;
	static Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

	/// <summary>
	/// randomPitch varies the pitch a little (0.9 to 1.1) so repeated game sounds differ; UI sounds
	/// pass false and keep pitch 1.
	/// </summary>
	public static void soundPopAtOrigin(string name, bool randomPitch = true) {
		Play(name, Vector3.zero, randomPitch ? Random.Range(0.9f, 1.1f) : 1f);
	}

	public static void soundPopAtOrigin(string name, float pitch) {
		Play(name, Vector3.zero, pitch);
	}

	/// <summary>
	/// Plays at the object's position.
	/// </summary>
	public static void soundPop(GameObject go, string name, bool randomPitch = true) {
		Play(name, go.transform.position, randomPitch ? Random.Range(0.9f, 1.1f) : 1f);
	}

	static void Play(string name, Vector3 position, float pitch) {
		float volume = SettingData.Instance == null ? 1f : SettingData.Instance.effectVolume;
		if (volume <= 0f || string.IsNullOrEmpty(name)) return;

		if (source == null) {
			GameObject go = new GameObject("DCUtilitySound");
			Object.DontDestroyOnLoad(go);
			source = go.AddComponent<AudioSource>();
		}
		AudioClip clip;
		if (!clips.TryGetValue(name, out clip)) {
			clip = Resources.Load<AudioClip>(name);
			if (clip == null) clip = AudioClip.Create(name, 4410, 1, 44100, false);
			clips[name] = clip;
		}
		source.transform.position = position;
		source.pitch = pitch;
		source.PlayOneShot(clip, volume);
	}
}
