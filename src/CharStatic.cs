using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One playable character ("ch01", ...); a data holder registered like BoostStatic.
/// </summary>
public class CharStatic : MonoBehaviour {
	public static Dictionary<string, CharStatic> dict;
	public static List<CharStatic> list;

	public string id;

	void Awake() {
		if (dict == null) {
			dict = new Dictionary<string, CharStatic> ();
		}
		if (list == null) {
			list = new List<CharStatic> ();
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
	/// Sorted by id; call after all instances have run Awake.
	/// </summary>
	public static void MakeList () {
		list = dict.OrderBy(kp => kp.Key).Select(kp => kp.Value).ToList();
	}
}
