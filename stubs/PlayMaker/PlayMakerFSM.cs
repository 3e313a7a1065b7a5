// Stand-in for PlayMaker's PlayMakerFSM component: the FSM graph (the screen flow) lives in the scenes,
// which are not written, so SendEvent logs the event and keeps the last ones in sentEvents for the
// example and tests to read.
using System.Collections.Generic;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	const int keptEvents = 100;

	public List<string> sentEvents = new List<string>();

	public void SendEvent(string eventName)
	{
		Debug.Log("PlayMakerFSM " + name + ": event " + eventName);
		sentEvents.Add(eventName);
		if (sentEvents.Count > keptEvents)
			sentEvents.RemoveAt(0);
	}
}
