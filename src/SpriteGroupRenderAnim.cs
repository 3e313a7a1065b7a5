/*
 * Fades a group of sprite renderers between colors over time and swaps their materials between the
 * originals captured in Awake and deactiveMat. StartColorAnim records a fade that Update plays
 * out, then calls the callback once with the object and animArg.
 */
using UnityEngine;

public class SpriteGroupRenderAnim : MonoBehaviour {
	public SpriteRenderer[] renders;
	public Material[] deactiveMat;

	Material[] originalMat;

	Color startColor;
	Color endColor;

	float startTime;
	float endTime;

	float lerpPoint;
	System.Action<GameObject, int> endAnimAction;
	int animArg;

	void Awake () {
		startColor = renders[0].color;

		originalMat = new Material[renders.Length];
		for(int i=0;i<renders.Length;i++){
			originalMat[i] = renders[i].renderer.sharedMaterial;
		}

		// An endTime of zero means no fade is running.
		endTime = 0;
	}
	
	public void SetColor(Color color,bool isActive){
		for(int i=0;i<renders.Length;i++){
			// deactiveMat is indexed like renders, so it needs an entry for each renderer.
			renders[i].sharedMaterial = isActive?originalMat[i]:deactiveMat[i];
			renders[i].color = color;
		}
	}

	public void StartColorAnim(Color targetColor, float duration,System.Action<GameObject, int> endAnim, int animArg){
		startTime = Time.time;
		startColor = renders[0].color;

		endTime = Time.time+duration;
		endColor = targetColor;

		endAnimAction = endAnim;
		this.animArg = animArg;
	}

	void Update () {
		if(endTime==0)
			return;

		lerpPoint = (Time.time-startTime)/(endTime-startTime);
		for(int i=0;i<renders.Length;i++){
			renders[i].color = Color.Lerp(startColor,endColor,lerpPoint);
		}

		if(Time.time > endTime){
			endTime = 0;
			if(endAnimAction!=null){
				endAnimAction(gameObject,animArg);
			}
		}
	}
}
