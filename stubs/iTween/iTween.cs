// Stand-in for the iTween tweening plug-in: MoveTo adds (or reuses) an iTween component on the object,
// which moves it each frame to the given "x"/"y"/"z" (local space when "islocal" is true, else world) over
// "time" seconds after "delay" seconds, eased by "easetype". A new MoveTo replaces a running one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInSine
	}

	bool isLocal;
	float? targetX, targetY, targetZ;
	float time, delay, elapsed;
	EaseType easeType;
	bool started, finished;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		// A running move on the object is taken over; one that has just finished is left to be destroyed.
		iTween tween = target.GetComponent<iTween>();
		if (tween == null || tween.finished)
			tween = target.AddComponent<iTween>();

		tween.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
		tween.targetX = ReadFloat(args, "x");
		tween.targetY = ReadFloat(args, "y");
		tween.targetZ = ReadFloat(args, "z");
		tween.time = ReadFloat(args, "time") ?? 1f;
		tween.delay = ReadFloat(args, "delay") ?? 0f;
		tween.easeType = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		tween.elapsed = 0f;
		tween.started = false;
	}

	static float? ReadFloat(Hashtable args, string key)
	{
		if (!args.ContainsKey(key))
			return null;
		return Convert.ToSingle(args[key]);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;

		if (!started)
		{
			// The start point is taken when the move begins, after the delay.
			started = true;
			from = isLocal ? transform.localPosition : transform.position;
			to = new Vector3(targetX ?? from.x, targetY ?? from.y, targetZ ?? from.z);
		}

		float t = time > 0f ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
		Vector3 position = Vector3.Lerp(from, to, Ease(t));
		if (isLocal)
			transform.localPosition = position;
		else
			transform.position = position;

		if (t >= 1f)
		{
			finished = true;
			Destroy(this);
		}
	}

	float Ease(float t)
	{
		switch (easeType)
		{
			case EaseType.easeInSine:
				return 1f - Mathf.Cos(t * (float)Math.PI / 2f);
			default:
				return t;
		}
	}
}
