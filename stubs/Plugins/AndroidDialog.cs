// Stand-in for the Android Native plug-in's native yes/no dialog (AndroidDialog), answered by the host.
using System;
using System.Collections.Generic;

/// <summary>
/// A dialog waits in Open until the host answers it; the answer is then passed to
/// ActionComplete.
/// </summary>
public class AndroidDialog {

	/// <summary>Host hook: the dialogs still waiting for an answer, oldest first.</summary>
	public static List<AndroidDialog> Open = new List<AndroidDialog>();

	public event Action<AndroidDialogResult> ActionComplete;

	public string Title { get; private set; }
	public string Message { get; private set; }

	private AndroidDialog(string title, string message) {
		Title = title;
		Message = message;
	}

	public static AndroidDialog Create(string title, string message) {
		return Create(title, message, "Yes", "No");
	}

	public static AndroidDialog Create(string title, string message, string yes, string no) {
		AndroidDialog dialog = new AndroidDialog(title, message);
		Open.Add(dialog);
		return dialog;
	}

	/// <summary>
	/// Host hook: the player picks an answer. A dialog is answered once; later answers are
	/// ignored.
	/// </summary>
	public void Answer(AndroidDialogResult result) {
		if (!Open.Remove(this)) {
			return;
		}
		ActionComplete?.Invoke(result);
	}
}
