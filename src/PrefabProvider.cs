using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hands out prefabs by name. Prefabs are active objects kept under an inactive holder, so a copy
/// is active as soon as it leaves the holder.
/// </summary>
public class PrefabProvider : MonoBehaviour {
	public static PrefabProvider Instance;

	public List<GameObject> prefabs;

	void Awake () {
		Instance = this;
	}

	/// <summary>
	/// Returns null when no prefab has that name.
	/// </summary>
	public GameObject GetPrefabObject (string name) {
		for (int i = 0; i < prefabs.Count; i++) {
			if (prefabs[i] != null && prefabs[i].name == name) {
				return prefabs[i];
			}
		}
		return null;
	}

	/// <summary>
	/// A dialog-style copy: it goes under the UIAnchor at its origin.
	/// </summary>
	public GameObject InstancePrefab (string name) {
		return InstancePrefab(name, Vector3.zero, Quaternion.identity, null, "UIAnchor");
	}

	/// <summary>
	/// With no parent the copy goes under the object tagged anchorTag; pos and rot are local to the
	/// parent. The copy keeps the prefab's name so GameObjectProvider can find it again.
	/// </summary>
	public GameObject InstancePrefab (string name, Vector3 pos, Quaternion rot, Transform parent, string anchorTag) {
		if (parent == null && !string.IsNullOrEmpty(anchorTag)) {
			parent = GameObject.FindGameObjectWithTag(anchorTag).transform;
		}
		GameObject go = Instantiate(GetPrefabObject(name));
		go.name = name;
		go.transform.SetParent(parent, false);
		go.transform.localPosition = pos;
		go.transform.localRotation = rot;
		return go;
	}
}
