// Stand-in for the engine's Input (UnityEngine): keys, the mouse and touches as a device reports them; the example and tests
// set them with PressKey / SetMouse / SetTouches, and Engine.Frame ends the one-frame states.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
		static Touch[] touchList = new Touch[0];

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
		public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }
		public static Vector3 mousePosition { get; private set; }

		public static int touchCount { get { return touchList.Length; } }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }

		/// The device: the key goes down now (GetKeyDown for the next frame).
		public static void PressKey(KeyCode key)
		{
			down.Add(key);
		}

		/// The device: the mouse (left button) is at position, pressed or not; a change is a button down or up for one frame.
		public static void SetMouse(Vector3 position, bool pressed)
		{
			mousePosition = position;
			if (pressed && !mouseHeld[0]) mouseDown[0] = true;
			if (!pressed && mouseHeld[0]) mouseUp[0] = true;
			mouseHeld[0] = pressed;
		}

		/// The device: the touches on the screen now. After each frame Began becomes Stationary, and Ended or
		/// Canceled touches are gone.
		public static void SetTouches(params Touch[] touches) { touchList = (Touch[])touches.Clone(); }

		internal static void EndFrame()
		{
			down.Clear();
			for (int i = 0; i < 3; i++) mouseDown[i] = mouseUp[i] = false;
			List<Touch> next = new List<Touch>();
			foreach (Touch t in touchList)
			{
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) continue;
				Touch n = t;
				n.phase = TouchPhase.Stationary;
				next.Add(n);
			}
			touchList = next.ToArray();
		}

		internal static void Reset()
		{
			down.Clear();
			for (int i = 0; i < 3; i++) mouseHeld[i] = mouseDown[i] = mouseUp[i] = false;
			mousePosition = Vector3.zero;
			touchList = new Touch[0];
		}
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase
	{
		Began = 0,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	/// The keys the game and its driver use, with the engine's values.
	public enum KeyCode
	{
		Escape = 27,
		Q = 113
	}
}
