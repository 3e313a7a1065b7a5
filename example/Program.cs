// Plays the engine's part for the game: it starts StartFlag, runs frames, and reads one input a line from
// standard input, as a device and its player would.
//   wait <seconds>                 run the game for that long
//   key <KeyCode>                  a key press (Escape is the back key)
//   touch <x> <y> [up]             a finger down (or lifted) at that screen point
//   send <object> <method> [arg]   a button or the screen flow calling a method on a named object
//   pause | resume                 the app goes to the background and comes back
//   screen                         prints the active objects with their texts
//   quit
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	static void Main()
	{
		new GameObject("StartFlag").AddComponent<StartFlag>();
		Engine.Frame();
		string line;
		while (!Application.isQuitting && (line = Console.ReadLine()) != null)
		{
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			switch (w[0])
			{
				case "wait": Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
				case "key": Input.PressKey(Enum.Parse<KeyCode>(w[1])); Engine.Frame(); break;
				case "touch":
					Touch touch = new Touch();
					touch.position = new Vector2(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture));
					touch.phase = w.Length > 3 && w[3] == "up" ? TouchPhase.Ended : TouchPhase.Began;
					Input.SetTouches(touch);
					Engine.Frame();
					touch.phase = touch.phase == TouchPhase.Ended ? TouchPhase.Ended : TouchPhase.Stationary;
					Input.SetTouches(touch.phase == TouchPhase.Ended ? new Touch[0] : new Touch[] { touch });
					break;
				case "send":
					GameObject go = GameObject.Find(w[1]);
					if (go == null) Console.WriteLine("no active object " + w[1]);
					else if (w.Length > 3) go.SendMessage(w[2], Argument(w[3]));
					else go.SendMessage(w[2]);
					Engine.Frame();
					break;
				case "pause": Engine.Pause(true); Engine.Frame(); break;
				case "resume": Engine.Pause(false); Engine.Frame(); break;
				case "screen":
					foreach (GameObject root in UnityEngine.Object.FindObjectsOfType<GameObject>())
						if (root.transform.parent == null) Print(root.transform, "");
					break;
				case "quit": Application.Quit(); break;
				default: Console.WriteLine("unknown input: " + line); break;
			}
		}
		if (!Application.isQuitting) Application.Quit();
		Console.WriteLine("the game has quit");
	}

	static object Argument(string word)
	{
		int i;
		float f;
		if (int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
		if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
		return word;
	}

	static void Print(Transform t, string indent)
	{
		if (!t.gameObject.activeSelf) return;
		Text text = t.GetComponent<Text>();
		TextMesh mesh = t.GetComponent<TextMesh>();
		string shown = text != null ? text.text : mesh != null ? mesh.text : null;
		Console.WriteLine(indent + t.name + (string.IsNullOrEmpty(shown) ? "" : ": " + shown));
		foreach (Transform child in t) Print(child, indent + "  ");
	}
}
