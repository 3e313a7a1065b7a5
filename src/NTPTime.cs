using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The time of a web server (the Date header of its answer to timeUrl), so the day checks do not
/// depend on the device clock. Only the first instance survives.
/// </summary>
public class NTPTime : MonoBehaviour {
	public static NTPTime Instance;

	// The device's setting GAME_TIME_URL points it elsewhere (a test at a server on this machine).
	public string timeUrl = Environment.GetEnvironmentVariable("GAME_TIME_URL") ?? "http://www.google.com";

	/// <summary>
	/// True once a server time has been read.
	/// </summary>
	public bool isReady;

	void Awake() {
		if (Instance != null) Destroy(gameObject);
		else Instance = this;
	}

	/// <summary>
	/// Calls back with (true, the server's time as local time), or (false, the device time) when
	/// offline or when the answer has no readable Date header.
	/// </summary>
	public void GetWWWTime(Action<bool, DateTime> callback) {
		StartCoroutine(GetTime(callback));
	}

	IEnumerator GetTime(Action<bool, DateTime> callback) {
		WWW www = new WWW(timeUrl);
		yield return www;

		string date;
		DateTimeOffset time;
		if (string.IsNullOrEmpty(www.error) && www.responseHeaders != null && www.responseHeaders.TryGetValue("DATE", out date)
			&& DateTimeOffset.TryParse(date, CultureInfo.InvariantCulture, DateTimeStyles.None, out time)) {
			isReady = true;
			callback(true, time.LocalDateTime);
		} else {
			callback(false, DateTime.Now);
		}
	}
}
