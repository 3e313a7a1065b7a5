// Stand-in for the Android permission plug-in that PermissionManager calls (a device): it keeps the set of
// permissions the device has granted. CheckPermissions answers whether all asked ones are granted;
// RequestPermissions plays a user who says yes to the system prompt, grants them and answers. Answers go
// back as the native side does, by SendMessage to the object named in InitActivity: "CheckSelfPermissionsResult"
// and "RequestPermissionsResult" with "PERMISSION_GRANTED" or "PERMISSION_DENIED", and "TestM" with the
// test message.
using System.Collections.Generic;
using UnityEngine;

public static class PermissionPlugin
{
	public enum AndroidPermission
	{
		GET_ACCOUNTS
	}

	const string GRANTED = "PERMISSION_GRANTED";
	const string DENIED = "PERMISSION_DENIED";

	// The device's state: what the user has granted so far.
	public static readonly HashSet<AndroidPermission> granted = new HashSet<AndroidPermission>();

	static string objectName;

	public static void InitActivity(string name)
	{
		objectName = name;
	}

	public static void TestMethod(string msg)
	{
		Answer("TestM", msg);
	}

	public static void CheckPermissions(AndroidPermission[] permissions)
	{
		bool all = true;
		foreach (AndroidPermission permission in permissions)
		{
			if (!granted.Contains(permission))
				all = false;
		}
		Answer("CheckSelfPermissionsResult", all ? GRANTED : DENIED);
	}

	public static void RequestPermissions(AndroidPermission[] permissions)
	{
		foreach (AndroidPermission permission in permissions)
			granted.Add(permission);
		Answer("RequestPermissionsResult", GRANTED);
	}

	static void Answer(string method, string msg)
	{
		GameObject receiver = string.IsNullOrEmpty(objectName) ? null : GameObject.Find(objectName);
		if (receiver == null)
		{
			Debug.Log("PermissionPlugin: no object \"" + objectName + "\" for " + method);
			return;
		}
		receiver.SendMessage(method, msg);
	}
}
