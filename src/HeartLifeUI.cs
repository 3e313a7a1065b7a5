/*
 * Shows the current heart count and refreshes it on each heart change while enabled, once
 * StartFlag.isStart is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeartLifeUI : MonoBehaviour {

	public Text heartText;
    public GameObject retryHeart;

	void OnEnable () {
        if (!StartFlag.isStart) return;

        DataClass.Instance.gameData.OnHeartNumChange.OnAction += UpdateUI;

		UpdateUI(DataClass.Instance.gameData.HeartNum);
	}

	void OnDisable () {
        if (!StartFlag.isStart) return;

        DataClass.Instance.gameData.OnHeartNumChange.OnAction -= UpdateUI;
	}

	private void UpdateUI(int count)
    {
        // The retry marker is optional; when present it is shown while retryNum is above zero.
        if (retryHeart != null) retryHeart.SetActive(DataClass.Instance.gameData.retryNum > 0);
        heartText.text = count.ToString();
	}

}
