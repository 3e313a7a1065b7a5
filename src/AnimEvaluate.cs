/*
 * Each frame, maps the seconds since enabling through the curve to a normalized time, and holds
 * the Animator state at that point on the chosen layer.
 */
using UnityEngine;

public class AnimEvaluate : MonoBehaviour {
	public Animator anim;
	public AnimationCurve timeCurve;
	
	public string stateName;
	public int layerNum;
	
	float startTime;
	float animLength;
	
	void OnEnable() {
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		float time = timeCurve.Evaluate(Time.time - startTime);
		anim.Play(stateName, layerNum, time);
	}
}
