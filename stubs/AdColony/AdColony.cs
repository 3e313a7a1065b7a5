// Stand-in for the AdColony ads plug-in. There is no ad network: every configured zone has a video;
// ShowVideoAd raises OnVideoStarted, and the video plays to its end on the next frame, raising
// OnVideoFinished(true).
using System.Collections.Generic;
using UnityEngine;

public class AdColony
{
	public delegate void VideoStartedDelegate();
	public delegate void VideoFinishedDelegate(bool ad_shown);

	public static VideoStartedDelegate OnVideoStarted;
	public static VideoFinishedDelegate OnVideoFinished;

	static List<string> zones = new List<string>();
	static bool playing;

	public static void Configure(string app_version, string app_id, params string[] zone_ids)
	{
		zones.AddRange(zone_ids);
	}

	public static bool IsVideoAvailable(string zone_id)
	{
		return !playing && zones.Contains(zone_id);
	}

	public static bool ShowVideoAd(string zone_id)
	{
		if (!IsVideoAvailable(zone_id)) return false;
		playing = true;
		new GameObject("AdColonyVideo").AddComponent<AdColonyVideo>();
		if (OnVideoStarted != null) OnVideoStarted();
		return true;
	}

	internal static void VideoEnded()
	{
		playing = false;
		if (OnVideoFinished != null) OnVideoFinished(true);
	}
}

/// The video on screen: it ends on its first frame.
class AdColonyVideo : MonoBehaviour
{
	void Update()
	{
		Destroy(gameObject);
		AdColony.VideoEnded();
	}
}
