/*
 * Wraps a native permission plugin. Checks and requests go to PermissionPlugin, and the string
 * results that come back are turned into booleans and passed to OnCheckPermissions or
 * OnRequestPermissions. In the Windows editor the plugin is skipped: checks report false and
 * requests report true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PermissionManager : MonoBehaviour {
	private const string PERMISSION_GRANTED="PERMISSION_GRANTED";

	public static PermissionManager Instance;

	public DCAction<bool> OnCheckPermissions;
	public DCAction<bool> OnRequestPermissions;

	/// <summary>
	/// Only the first instance is kept; later copies destroy their own object.
	/// </summary>
	void Awake () {
		if (Instance != null) {
			Destroy(gameObject);
			return;
		}

		Instance = this;
		// Passes this object's name to the plugin, so renaming the object changes what the plugin
		// is given.
		PermissionPlugin.InitActivity (gameObject.name);
	}
	
	public void SendTestMessage(string msg) {
		PermissionPlugin.TestMethod(msg);
	}

	public void CheckPermissions(PermissionPlugin.AndroidPermission[] permission) {
		if (Application.platform == RuntimePlatform.WindowsEditor) {
			OnCheckPermissions.doAction(false);
			return;
		}

		PermissionPlugin.CheckPermissions (permission);
	}
	
	public void RequestPermissions(PermissionPlugin.AndroidPermission[] permission) {
		StartCoroutine (RequestPermission (permission));
	}
	
	IEnumerator RequestPermission(PermissionPlugin.AndroidPermission[] permission) {
		// Waits one frame, so even the editor's immediate true reaches listeners only after
		// RequestPermissions has returned.
		yield return null;
		if (Application.platform == RuntimePlatform.WindowsEditor) {
			OnRequestPermissions.doAction(true);
			yield break;
		}
		
		PermissionPlugin.RequestPermissions(permission);
	}

	void TestM (string msg) {
		Debug.Log (msg + "_by Unity");
	}

	void CheckSelfPermissionsResult (string msg) {
		Debug.Log ("CheckSelfPermissionResult : "+msg);
		// Only an exact PERMISSION_GRANTED message counts as granted; any other text means denied.
		bool isGranted = (msg == PERMISSION_GRANTED);
		OnCheckPermissions.doAction(isGranted);
	}

	void RequestPermissionsResult (string msg) {
		Debug.Log ("RequestPermissionsResult : "+msg);
		bool isGranted = (msg == PERMISSION_GRANTED);
		OnRequestPermissions.doAction (isGranted);
	}
}
