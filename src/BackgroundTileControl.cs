/*
 * Keeps tiles looping: after skipping the first Update, any tile left of leftAnchorPos jumps right
 * by whole multiples of moveOffset.
 */
using UnityEngine;

public class BackgroundTileControl : MonoBehaviour {
	public float leftAnchorPos;
	public Transform[] rendersTrans;
	public Vector3 moveOffset;

	bool isStart;

	void Update () {
		if(!isStart){isStart = true;return;}
		for(int i=0; i<rendersTrans.Length; i++){
			if(rendersTrans[i].position.x < leftAnchorPos){
				rendersTrans[i].position += Mathf.Ceil((leftAnchorPos-rendersTrans[i].position.x)/moveOffset.x) * moveOffset;
			}
		}
	}
}
