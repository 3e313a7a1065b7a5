using UnityEngine;

/// <summary>
/// The player's archer as the run sees it. It sits on the CharControl object and hands the work on
/// to it.
/// </summary>
public class CharPlayerable : MonoBehaviour {
	public static CharPlayerable Instance;

	void OnEnable () {
		Instance = this;
	}

	/// <summary>
	/// True once the archer has entered the run and takes input.
	/// </summary>
	public static bool IsInited () {
		return CharControl.Instance != null && CharControl.Instance.isInited;
	}

	/// <summary>
	/// The archer enters at the start of a run and begins taking input.
	/// </summary>
	public void PlayerEnterGame () {
		GetComponent<CharControl>().Init();
	}

	/// <summary>
	/// The archer pops in where the run resumes (a restart point or after a recovery); GameControl
	/// then clears the targets around it.
	/// </summary>
	public void PlayerPopGame () {
		GetComponent<CharControl>().Init();
	}
}
