using UnityEngine;

/// <summary>
/// Sends a target from this object's position each time the player gets stepDist metres further.
/// </summary>
public class TargetGenerateStep : MonoBehaviour {
	public GameObject[] targetPrefabs;
	public Transform targetAnchor;
	public float stepDist = 5f;

	bool isGen;
	float nextDist;

	public void StartTargetGen () {
		isGen = true;
		nextDist = DataClass.Instance.gameData.Distance + stepDist;
	}

	/// <summary>
	/// A jump of many steps sends one target, and counting goes on from the new distance.
	/// </summary>
	void Update () {
		if (!isGen || !TargetGenerate.CanGenerate(ref isGen)) return;
		float dist = DataClass.Instance.gameData.Distance;
		if (dist < nextDist) return;
		nextDist = dist + stepDist;
		TargetGenerate.SpawnTarget(targetPrefabs, transform.position, targetAnchor);
	}
}
