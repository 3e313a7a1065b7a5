// Stand-in for the Google Play plug-in's AndroidDialog (a yes/no system dialog of the device). Open dialogs
// wait in AndroidDialog.dialogs until the user (the example or a test) answers one with Answer(result).
using System;
using System.Collections.Generic;

public class AndroidDialog
{
	public static List<AndroidDialog> dialogs = new List<AndroidDialog>();

	public string title;
	public event Action<AndroidDialogResult> ActionComplete;

	public static AndroidDialog Create(string title, string message)
	{
		AndroidDialog dialog = new AndroidDialog { title = title };
		dialogs.Add(dialog);
		UnityEngine.Debug.Log("[Dialog] " + title + ": " + message);
		return dialog;
	}

	/// The user's answer: the dialog closes and reports it.
	public void Answer(AndroidDialogResult result)
	{
		dialogs.Remove(this);
		if (ActionComplete != null) ActionComplete(result);
	}
}

public enum AndroidDialogResult { YES, NO }
