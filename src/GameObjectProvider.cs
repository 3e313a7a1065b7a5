using UnityEngine;

/// <summary>
/// Opens and closes the UI objects under the UIAnchor: a quit object is only hidden, so starting
/// it again shows the same object; a killed object is gone.
/// </summary>
public class GameObjectProvider : MonoBehaviour {
	public static GameObjectProvider Instance;

	void Awake () {
		Instance = this;
	}

	/// <summary>
	/// Shows the hidden object of that name under the UIAnchor on top of the others, or makes it
	/// from the prefab of that name.
	/// </summary>
	public GameObject StartupObject (string name) {
		Transform anchor = GameObject.FindGameObjectWithTag("UIAnchor").transform;
		for (int i = 0; i < anchor.childCount; i++) {
			Transform t = anchor.GetChild(i);
			if (t.name == name && !t.gameObject.activeSelf) {
				t.SetAsLastSibling();
				t.gameObject.SetActive(true);
				return t.gameObject;
			}
		}
		return PrefabProvider.Instance.InstancePrefab(name, Vector3.zero, Quaternion.identity, null, "UIAnchor");
	}

	/// <summary>
	/// Dialogs play their close animation before they hide; other objects hide at once.
	/// </summary>
	public void QuitObject (GameObject go) {
		DCAnimateClose close = go.GetComponent<DCAnimateClose>();
		if (close != null) {
			close.Close();
		} else {
			go.SetActive(false);
		}
	}

	public void KillObject (GameObject go) {
		Destroy(go);
	}
}
