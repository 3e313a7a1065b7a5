// Stand-in for the engine's coroutine types (UnityEngine): Coroutine, YieldInstruction, WaitForSeconds, WaitForEndOfFrame; the engine steps them (see Engine).
namespace UnityEngine
{
	public class YieldInstruction { }

	/// A running routine started by MonoBehaviour.StartCoroutine; yielding it waits for it to end.
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal System.Collections.IEnumerator routine;
		internal bool done;
		// What it waits for: a frame number, a scaled time, another coroutine, a download or the end of the frame.
		internal int resumeFrame;
		internal float resumeTime = -1f;
		internal Coroutine waitFor;
		internal WWW www;
		internal bool endOfFrame;

		internal Coroutine() { }
	}

	/// Waits the given seconds of scaled time.
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// Waits until the end of the current frame, after LateUpdate.
	public sealed class WaitForEndOfFrame : YieldInstruction { }
}
