using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A plain pool: a despawned copy is hidden and kept, and the next Spawn of its prefab reuses it.
/// Pools are kept per prefab; the pool name is the caller's label.
/// </summary>
public static class PoolManagerUtility {
	static Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();
	static List<GameObject> idle = new List<GameObject>();

	/// <summary>
	/// The copy keeps the prefab's local placement under the object tagged anchorTag (no parent when
	/// the tag is null or empty).
	/// </summary>
	public static Transform Spawn (string poolName, GameObject prefab, string anchorTag) {
		GameObject go = Take(prefab);
		if (!string.IsNullOrEmpty(anchorTag)) {
			go.transform.SetParent(GameObject.FindGameObjectWithTag(anchorTag).transform, false);
		}
		go.SetActive(true);
		return go.transform;
	}

	/// <summary>
	/// pos and rot are world values.
	/// </summary>
	public static GameObject Spawn (string poolName, GameObject prefab, Vector3 pos, Quaternion rot, Transform parent) {
		GameObject go = Take(prefab);
		go.transform.SetParent(parent);
		go.transform.position = pos;
		go.transform.rotation = rot;
		go.SetActive(true);
		return go;
	}

	public static void Despawn (string poolName, Transform t) {
		t.gameObject.SetActive(false);
		if (prefabOf.ContainsKey(t.gameObject) && !idle.Contains(t.gameObject)) {
			idle.Add(t.gameObject);
		}
	}

	/// <summary>
	/// A hidden copy of the prefab, or a new copy; copies destroyed meanwhile are dropped.
	/// </summary>
	static GameObject Take (GameObject prefab) {
		idle.RemoveAll(go => go == null);
		GameObject copy = idle.Find(go => prefabOf[go] == prefab);
		if (copy != null) {
			idle.Remove(copy);
			return copy;
		}
		copy = Object.Instantiate(prefab);
		prefabOf[copy] = prefab;
		return copy;
	}
}
