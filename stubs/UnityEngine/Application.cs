// Stand-in for the engine's Application, Screen, SleepTimeout and RuntimePlatform (UnityEngine): the device's state,
// set by the example or a test as a device would; Quit runs OnApplicationQuit and raises isQuitting.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		WindowsEditor = 7,
		Android = 11
	}

	public static class Application
	{
		public static bool isEditor;
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string loadedLevelName = "";
		public static bool isLoadingLevel;

		/// Set by Quit (the stand-in's flag for the example: the app is closing).
		public static bool isQuitting { get; private set; }

		/// The folder for saved data: $GAME_DATA_DIR, else a folder in the system's temp folder.
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "game-data");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		/// OnApplicationQuit on the behaviours of active objects, then the app is closing.
		public static void Quit()
		{
			if (isQuitting) return;
			Engine.SendToAll("OnApplicationQuit", null);
			isQuitting = true;
		}

		/// The device would open the address in its browser; here it is printed.
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		internal static void Reset()
		{
			isEditor = false;
			platform = RuntimePlatform.Android;
			loadedLevelName = "";
			isLoadingLevel = false;
			isQuitting = false;
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

		internal static void Reset()
		{
			width = 1280;
			height = 720;
			sleepTimeout = SleepTimeout.SystemSetting;
		}
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
