using System.Collections;
using UnityEngine;

public static class CoroutineUtil {
	/// <summary>
	/// Waits the given real seconds, so it also ends while the game is paused (time scale 0).
	/// </summary>
	public static IEnumerator WaitForRealSeconds(float seconds) {
		float end = Time.realtimeSinceStartup + seconds;
		while (Time.realtimeSinceStartup < end) {
			yield return null;
		}
	}
}
