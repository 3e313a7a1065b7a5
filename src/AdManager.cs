using UnityEngine;

/// <summary>
/// The ad calls the screen flow (PMADManager) makes by method name.
/// </summary>
public class AdManager : MonoBehaviour {
	public static AdManager Instance;

	void Awake () {
		if (Instance != null || !StartFlag.isStart) {
			Destroy (gameObject);
			return;
		}
		Instance = this;
	}

	public bool IsRewardVideoReady () {
		return RewardVideoControl.IsReady ();
	}

	public void ShowRewardVideo () {
		RewardVideoControl.ShowVideo ();
	}
}
