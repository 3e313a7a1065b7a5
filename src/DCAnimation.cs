using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Timed callbacks bound to an object: they are dropped when the object is destroyed or Stop is
/// called for it. They keep running while the object is inactive. A hidden runner object drives them
/// and owns the object-less ones.
/// </summary>
public static class DCAnimation {
	class Anim {
		public GameObject go;
		public bool realTime;
		public float start;
		public float seconds;
		public Action action;
		public Action<long> count;
		public long from;
		public long to;
		public int steps;
		public int done;
	}

	class Runner : MonoBehaviour {
		void Update() {
			foreach (Anim a in anims.ToArray()) {
				if (!anims.Contains(a)) continue;
				if (a.go == null) {
					anims.Remove(a);
					continue;
				}
				float elapsed = Now(a.realTime) - a.start;
				if (a.count != null) {
					while (a.done < a.steps && anims.Contains(a) && elapsed >= a.seconds * (a.done + 1) / a.steps) {
						a.done++;
						if (a.done == a.steps) anims.Remove(a);
						a.count(a.from + (a.to - a.from) * a.done / a.steps);
					}
				}
				else if (elapsed >= a.seconds) {
					anims.Remove(a);
					a.action();
				}
			}
		}
	}

	static List<Anim> anims = new List<Anim>();
	static Runner runner;

	static float Now(bool realTime) {
		return realTime ? Time.realtimeSinceStartup : Time.time;
	}

	static GameObject RunnerObject() {
		if (runner == null) {
			GameObject go = new GameObject("DCAnimation");
			UnityEngine.Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<Runner>();
		}
		return runner.gameObject;
	}

	static void Add(Anim a) {
		RunnerObject();
		a.start = Now(a.realTime);
		anims.Add(a);
	}

	/// <summary>
	/// Calls action after seconds. realTime: counts real seconds, so the wait also ends while the
	/// game is paused (time scale 0). keepOthers: false drops the waits still pending on go first, so
	/// the newest wait replaces them; true lets them run side by side.
	/// </summary>
	public static void AddWaitAnim(GameObject go, float seconds, Action action, bool realTime = false, bool keepOthers = false) {
		if (!keepOthers) anims.RemoveAll(a => a.go == go && a.count == null);
		Add(new Anim { go = go, seconds = seconds, action = action, realTime = realTime });
	}

	/// <summary>
	/// The same, bound to the hidden runner, which lives as long as the game does.
	/// </summary>
	public static void AddWaitAnim(float seconds, Action action, bool realTime, bool keepOthers) {
		AddWaitAnim(RunnerObject(), seconds, action, realTime, keepOthers);
	}

	/// <summary>
	/// Counts from to to in steps equal steps spread over seconds (scaled time), calling count with
	/// each value reached: from + (to - from) * i / steps for i = 1..steps.
	/// </summary>
	public static void AddCountAnim(GameObject go, long from, long to, int steps, float seconds, Action<long> count) {
		Add(new Anim { go = go, from = from, to = to, steps = Math.Max(1, steps), seconds = seconds, count = count });
	}

	/// <summary>
	/// Drops every wait and count bound to go.
	/// </summary>
	public static void Stop(GameObject go) {
		anims.RemoveAll(a => a.go == go);
	}
}
