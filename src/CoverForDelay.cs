using UnityEngine;
using UnityEngine.UI;

public class CoverForDelay : MonoBehaviour {
	public Text msgText;

	public void Init (string message) {
		msgText.text = message;
	}
	
	/// <summary>
	/// Removes every cover in the scene, not only the most recent one.
	/// </summary>
	public static void DestroyCover () {
		CoverForDelay[] cover = FindObjectsOfType<CoverForDelay>();
		
		if(cover != null){
			for(int i=0; i<cover.Length;i++){
				Destroy(cover[i].gameObject);
			}
		}
	}
}
