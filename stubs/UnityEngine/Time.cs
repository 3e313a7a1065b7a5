// Stand-in for the engine's Time (UnityEngine): scaled game time and unscaled real time, advanced by Engine.Frame with the frame's real delta (not the wall clock).
namespace UnityEngine
{
	public static class Time
	{
		internal static float m_deltaTime;
		internal static bool inFixedStep;

		/// Scaled seconds since the start.
		public static float time { get; internal set; }
		/// Scaled seconds of this frame (the fixed step inside FixedUpdate).
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : m_deltaTime; } }
		public static float unscaledTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; internal set; }

		internal static void Reset()
		{
			m_deltaTime = 0f;
			inFixedStep = false;
			time = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = 0f;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
			frameCount = 0;
		}
	}
}
