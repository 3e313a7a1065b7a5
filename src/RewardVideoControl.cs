using UnityEngine;

/// <summary>
/// Reward videos through AdColonySupportMgr. OnADFinished gets whether the video was watched to the
/// end, or false when none could be shown.
/// </summary>
public class RewardVideoControl {
	public static DCAction<bool> OnADFinished;

	static bool isHooked;

	public static bool IsReady () {
		return AdColonySupportMgr.IsReady ();
	}

	public static void ShowVideo () {
		if (!IsReady ()) {
			OnADFinished.doAction (false);
			return;
		}
		if (!isHooked) {
			isHooked = true;
			AdColony.OnVideoStarted += VideoStarted;
			AdColony.OnVideoFinished += VideoFinished;
		}
		AdColonySupportMgr.ShowVideo ();
	}

	static void VideoStarted () {
		// The video takes the screen; GameControl skips its pause dialog once when the game comes back.
		GameControl.adPause = true;
	}

	static void VideoFinished (bool ad_shown) {
		OnADFinished.doAction (ad_shown);
	}
}
