/*
 * Single component that configures the AdColony SDK once and exposes static calls to show a video
 * ad. Start copies the Android app id and zone into static fields and hooks the started and
 * finished events, which only log. ShowVideo and IsReady read that static zone, so they rely on
 * Start having run.
 */
using UnityEngine;

public class AdColonySupportMgr : MonoBehaviour {

	public string appId_Android=string.Empty;
	public string zoneString_Android=string.Empty;
	public string appId_Ios=string.Empty;
	public string zoneString_Ios=string.Empty;

	public static AdColonySupportMgr Instance = null;
	private static string appId=string.Empty;
	private static string zoneString=string.Empty;
	// Use this for initialization
	void Start () {
		// A second instance, or any instance created before StartFlag.isStart is set, destroys its
		// own GameObject.
		if (Instance != null || !StartFlag.isStart) {
			Destroy (this.gameObject);
			return;
		}
		Instance = this;

		appId = appId_Android;
		zoneString = zoneString_Android;
		
		AdColony.Configure("1.0", appId, new string[]{zoneString});
		AdColony.OnVideoStarted += OnVideoStarted;
		AdColony.OnVideoFinished += OnVideoFinished;
	}

	void OnVideoStarted()
	{
		Debug.Log("AdColony playing.");
	}

	void OnVideoFinished(bool ad_shown)
	{
		Debug.Log("AdColony Finished : "+ad_shown);
	}

	public static void ShowVideo()
	{
		if (IsReady()) {
			Debug.Log("AdColony playing a video ad.");
			AdColony.ShowVideoAd(zoneString);
		}else{
			Debug.Log("AdColony video is not available yet.");
		}
	}

	public static bool IsReady()
	{
		return AdColony.IsVideoAvailable(zoneString);
	}
	
}
