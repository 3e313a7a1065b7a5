using UnityEngine;

public class StartFlag : MonoBehaviour {
	public static bool isStart;
}
