/*
 * Gives this object its own material copy, so setting texture changes only this renderer.
 */
using UnityEngine;


[ExecuteInEditMode]
public class SA_Texture : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Cloning the shared material keeps texture changes off every other renderer using it,
		// also in edit mode.
		GetComponent<Renderer> ().material =  new Material(GetComponent<Renderer> ().sharedMaterial);
	}


	public Texture texture {
		get {
			return GetComponent<Renderer> ().material.mainTexture;
		}
		set {
			GetComponent<Renderer> ().material.mainTexture = value;
		}

	}
}
