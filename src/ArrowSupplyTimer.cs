using System;
using UnityEngine;

/// <summary>
/// The arrow refill clock: while the player holds fewer than 5 arrows it gives one (through
/// UserData.GetArrow, which also catches up on the time passed) each time
/// userData.nextArrowSupplyTime is reached, also after a restart. With 5 arrows it waits.
/// </summary>
public class ArrowSupplyTimer : MonoBehaviour {
	public static ArrowSupplyTimer Instance;

	void Awake() {
		if (Instance != null) Destroy(gameObject);
		else Instance = this;
	}

	/// <summary>
	/// Starts the refill period now: the next arrow comes after minutes.
	/// </summary>
	public void StartTimer(int minutes) {
		UserData data = DataClass.Instance.userData;
		data.lastArrowSupplyTime = DateTime.Now.ToOADate();
		data.nextArrowSupplyTime = DateTime.Now.AddMinutes(minutes).ToOADate();
	}

	void Update() {
		if (!StartFlag.isStart || DataClass.Instance == null || DataClass.Instance.userData == null) return;

		UserData data = DataClass.Instance.userData;
		if (data.ArrowNum < 5 && DateTime.Now >= DateTime.FromOADate(data.nextArrowSupplyTime)) {
			data.GetArrow();
		}
	}
}
