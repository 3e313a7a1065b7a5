using UnityEngine;

/// <summary>
/// Shows one of its tabs at a time.
/// </summary>
public class DCTab : MonoBehaviour {
	public GameObject[] tabs;

	public int tabLength {
		get { return tabs.Length; }
	}

	/// <summary>
	/// Shows tab index and hides the others; -1 (or any index out of range) hides them all.
	/// </summary>
	public void TabSelect(int index) {
		for (int i = 0; i < tabs.Length; i++) {
			tabs[i].SetActive(i == index);
		}
	}
}
