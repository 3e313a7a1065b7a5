using UnityEngine;
using System.Collections.Generic;

public class SpriteProvider : MonoBehaviour {
	public static SpriteProvider Instance;

	public List<Sprite> sprites;

	void Awake () {
		Instance = this;
	}

	/// <summary>
	/// Returns null when no sprite has that name; a null icon hides the image in Dialogue.
	/// </summary>
	public Sprite GetSprite (string name) {
		for (int i = 0; i < sprites.Count; i++) {
			if (sprites[i] != null && sprites[i].name == name) {
				return sprites[i];
			}
		}
		return null;
	}
}
