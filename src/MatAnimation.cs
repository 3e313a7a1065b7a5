using UnityEngine;

/// <summary>
/// Hit blink: once enabled it tints the sprites of the object and its children with blinkColor
/// every other interval, then restores their colours and disables itself after duration.
/// </summary>
public class MatAnimation : MonoBehaviour {
	public Color blinkColor = Color.red;
	public float interval = 0.1f;
	public float duration = 0.5f;

	SpriteRenderer[] renders;
	Color[] colors;
	float startTime;

	void OnEnable () {
		startTime = Time.time;
		renders = GetComponentsInChildren<SpriteRenderer>();
		colors = new Color[renders.Length];
		for (int i = 0; i < renders.Length; i++) {
			colors[i] = renders[i].color;
		}
	}

	void Update () {
		float t = Time.time - startTime;
		if (t >= duration) {
			enabled = false;
			return;
		}
		bool tinted = (int)(t / interval) % 2 == 0;
		for (int i = 0; i < renders.Length; i++) {
			renders[i].color = tinted ? blinkColor : colors[i];
		}
	}

	void OnDisable () {
		for (int i = 0; i < renders.Length; i++) {
			renders[i].color = colors[i];
		}
	}
}
