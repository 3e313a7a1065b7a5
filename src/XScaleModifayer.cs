/*
 * Scales the object so its bounds width equals XMaxSize percent of screen width, once in Awake and
 * again every FixedUpdate unless calulateStartOnly is set.
 */
using UnityEngine;

public class XScaleModifayer : MonoBehaviour {

	public bool scaleDownOnly;
	public bool calulateStartOnly;
	public float XMaxSize = 10f;

	void Awake() {
		Calculate();
	}
	
	void FixedUpdate () {
		if(!calulateStartOnly) {
			Calculate();
		}
	}

	public void Calculate() {
		Rect TextureRect = PreviewScreenUtil.getObjectBounds(gameObject);
	
		float NeedWidth = Screen.width / 100f * XMaxSize;
		if(TextureRect.width < NeedWidth && scaleDownOnly) {
			return;
		}
		
		// Multiplies the existing scale, so repeated calls settle at the target: on a 1000-pixel
		// screen with XMaxSize 10, NeedWidth is 100, and a width of 50 doubles the scale.
		float scale = NeedWidth / TextureRect.width;
		transform.localScale = transform.localScale * scale;
	}
}
