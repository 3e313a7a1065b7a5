using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One background ("bg01", ...): its menu showcase and its playable field; a data holder registered
/// like BoostStatic.
/// </summary>
public class BackgroundStatic : MonoBehaviour {
	public static Dictionary<string, BackgroundStatic> dict;
	public static List<BackgroundStatic> list;

	public string id;
	public GameObject showcasePrefab;
	public GameObject playablePrefab;

	void Awake() {
		if (dict == null) {
			dict = new Dictionary<string, BackgroundStatic> ();
		}
		if (list == null) {
			list = new List<BackgroundStatic> ();
		}
		if (!dict.ContainsKey (id)) {
			dict.Add (id, this);
		} else {
			if (dict[id] == null){
				dict[id] = this;
			}
		}
	}

	void OnEnable () {
		this.gameObject.SetActive (false);
	}

	/// <summary>
	/// Sorted by id, so indexes stay stable; call after all instances have run Awake.
	/// </summary>
	public static void MakeList () {
		list = dict.OrderBy(kp => kp.Key).Select(kp => kp.Value).ToList();
	}

	/// <summary>
	/// Index in the sorted list, -1 when the id is absent.
	/// </summary>
	public static int IndexOf (string id) {
		for (int i = 0; i < list.Count; i++) {
			if (list[i].id == id) {
				return i;
			}
		}
		return -1;
	}
}
