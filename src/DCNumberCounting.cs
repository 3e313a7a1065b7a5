using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the Text on this object up or down to Val over countTime seconds (real time, so it also
/// runs while the game is paused).
/// </summary>
public class DCNumberCounting : MonoBehaviour {
	public float countTime = 0.5f;

	Text text;
	int val;
	float shown;
	float from;
	float startTime;

	public int Val {
		get { return val; }
		set {
			from = shown;
			val = value;
			startTime = Time.realtimeSinceStartup;
		}
	}

	void Awake() {
		text = GetComponent<Text>();
	}

	void Update() {
		float t = countTime > 0f ? Mathf.Clamp01((Time.realtimeSinceStartup - startTime) / countTime) : 1f;
		shown = Mathf.Lerp(from, val, t);
		text.text = Mathf.RoundToInt(shown).ToString();
	}
}
