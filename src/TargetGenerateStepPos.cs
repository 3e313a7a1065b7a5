using UnityEngine;

/// <summary>
/// Places a target on the field at each of the given distances (metres, ascending) once the player
/// is within aheadDist of it; the field keeps distance x 2 in its local x. Distances already behind
/// the player at the start are skipped.
/// </summary>
public class TargetGenerateStepPos : MonoBehaviour {
	public GameObject[] targetPrefabs;
	public Transform targetAnchor;
	public float[] positions;
	public float aheadDist = 10f;

	bool isGen;
	int nextIndex;

	public void StartTargetGen () {
		isGen = true;
		float dist = DataClass.Instance.gameData.Distance;
		nextIndex = 0;
		while (nextIndex < positions.Length && positions[nextIndex] <= dist) {
			nextIndex++;
		}
	}

	void Update () {
		if (!isGen || !TargetGenerate.CanGenerate(ref isGen)) return;
		float dist = DataClass.Instance.gameData.Distance;
		while (nextIndex < positions.Length && positions[nextIndex] <= dist + aheadDist) {
			Vector3 pos = new Vector3(targetAnchor.position.x + positions[nextIndex] * 2f, transform.position.y, transform.position.z);
			TargetGenerate.SpawnTarget(targetPrefabs, pos, targetAnchor);
			nextIndex++;
		}
	}
}
