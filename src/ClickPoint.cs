using UnityEngine;

/// <summary>
/// Marks a tap: it points along the shot and stretches with its power (full length at power 20,
/// as the archer's gauge), then goes back to the pool after showTime.
/// </summary>
public class ClickPoint : MonoBehaviour {
	public float showTime = 0.3f;

	float startTime;

	public void Init (float angle, float pow) {
		startTime = Time.time;
		transform.eulerAngles = new Vector3(0f, 0f, angle);
		transform.localScale = new Vector3(pow / 20f, 1f, 1f);
	}

	void Update () {
		if (Time.time - startTime > showTime) {
			PoolManagerUtility.Despawn(string.Empty, transform);
		}
	}
}
