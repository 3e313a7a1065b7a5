using UnityEngine;

/// <summary>
/// Moves the field left as the player advances: its local x is its start x minus Distance x 2, the
/// scale the panels and markers on it use. One mover drives GameData.Distance.
/// </summary>
public class BackgroundMove : MonoBehaviour {
	float originX;

	bool isMoving;
	float fromDist;
	float toDist;
	float moveStartTime;
	float moveTime;

	void Awake () {
		originX = transform.localPosition.x;
	}

	/// <summary>
	/// Walks step metres further, taking GetBackgroundMoveTimeByDist(step) seconds.
	/// </summary>
	public void MoveToStep (int step) {
		fromDist = DataClass.Instance.gameData.Distance;
		toDist = fromDist + step;
		moveTime = DataClass.Instance.GetBackgroundMoveTimeByDist(step);
		moveStartTime = Time.time;
		isMoving = true;
	}

	/// <summary>
	/// Puts the field at once at dist metres.
	/// </summary>
	public void ForceMovePoint (float dist) {
		isMoving = false;
		DataClass.Instance.gameData.Distance = dist;
	}

	/// <summary>
	/// Besides the walks, the field runs on its own at BgRunSpeed metres a second while the archer
	/// is in play and not held by dontMove; in Running mode AppData.runningBGSpeed, read at the
	/// distance reached, scales that speed.
	/// </summary>
	void Update () {
		if (!StartFlag.isStart) return;
		GameData gd = DataClass.Instance.gameData;

		if (isMoving) {
			float t = Mathf.Clamp01((Time.time - moveStartTime) / moveTime);
			gd.Distance = Mathf.Lerp(fromDist, toDist, t);
			isMoving = t < 1f;
		} else if (gd.BgRunSpeed > 0f && !gd.dontMove && gd.GameState == GameState.PLAYING && gd.HeartNum > 0 && CharPlayerable.IsInited()) {
			float speed = gd.BgRunSpeed;
			if (gd.gameMode == DCGameMode.Running) {
				speed *= AppData.Instance.runningBGSpeed.Evaluate(gd.Distance);
			}
			gd.Distance += speed * Time.deltaTime;
		}

		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(originX - gd.Distance * 2f, pos.y, pos.z);
	}
}
