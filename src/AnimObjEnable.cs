/*
 * Shows or hides one entry of objs, chosen by array index.
 */
using UnityEngine;

public class AnimObjEnable : MonoBehaviour {
	public GameObject[] objs;
	
	public void TurnOn(int index){
		objs[index].SetActive(true);
	}
	
	public void TurnOff(int index){
		objs[index].SetActive(false);
	}
}
