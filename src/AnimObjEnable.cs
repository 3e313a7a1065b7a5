using UnityEngine;

/// <summary>
/// Toggles objects by index, for calls from animation events.
/// </summary>
public class AnimObjEnable : MonoBehaviour {
	public GameObject[] objs;
	
	public void TurnOn(int num){
		objs[num].SetActive(true);
	}
	
	public void TurnOff(int num){
		objs[num].SetActive(false);
	}
}
