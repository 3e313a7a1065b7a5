using UnityEngine;

/// <summary>
/// Sends a target every interval seconds from this object's position, while the run is played. No
/// target comes while dontMove holds the field or the player is down; generation ends with the run.
/// </summary>
public class TargetGenerate : MonoBehaviour {
	public GameObject[] targetPrefabs;
	/// <summary>
	/// The field the targets ride on (the BackgroundMove object), so they come nearer as the player
	/// advances.
	/// </summary>
	public Transform targetAnchor;
	public float interval = 2f;

	bool isGen;
	float nextTime;

	public void StartTargetGen () {
		isGen = true;
		nextTime = Time.time + interval;
	}

	void Update () {
		if (!isGen || !CanGenerate(ref isGen) || Time.time < nextTime) return;
		nextTime = Time.time + interval;
		SpawnTarget(targetPrefabs, transform.position, targetAnchor);
	}

	/// <summary>
	/// Clears isGen when the run is over; false also while dontMove holds or the player is down.
	/// </summary>
	public static bool CanGenerate (ref bool isGen) {
		GameData gd = DataClass.Instance.gameData;
		if (gd.GameState != GameState.PLAYING) {
			isGen = false;
		}
		return isGen && !gd.dontMove && gd.HeartNum > 0;
	}

	/// <summary>
	/// One target, a random one of the prefabs, at the world position pos.
	/// </summary>
	public static void SpawnTarget (GameObject[] prefabs, Vector3 pos, Transform anchor) {
		GameObject prefab = prefabs[Random.Range(0, prefabs.Length)];
		PoolManagerUtility.Spawn(string.Empty, prefab, pos, Quaternion.identity, anchor);
	}
}
