/*
 * showDialog pushes a dialog and activates it. hideDialog pops one and reactivates the one
 * beneath. hideAllDialog deactivates every dialog and forgets them all.
 */
using UnityEngine;
using System.Collections.Generic;

// A stack of dialogs: only the top one is active.
public class DialogManager
{
	private List<GameObject> _dialogs = new List<GameObject>();

	public void showDialog(GameObject dialog)
	{
		// The previous top is deactivated but kept, so hideDialog can bring it back.
		if (_dialogs.Count > 0) {
			top().SetActiveRecursively(false);
		}
		_dialogs.Add(dialog);
		dialog.SetActiveRecursively(true);
	}

	public void hideDialog()
	{
		// On an empty stack there is nothing to hide, and top() would throw.
		if (_dialogs.Count == 0) return;

		top().SetActiveRecursively(false);
		_dialogs.RemoveAt(_dialogs.Count - 1);
		if (_dialogs.Count > 0) {
			top().SetActiveRecursively(true);
		}
	}

	public void hideAllDialog()
	{
		foreach (GameObject dialog in _dialogs) {
			dialog.SetActiveRecursively(false);
		}
		_dialogs.Clear();
	}

	public bool isShowingDialog()
	{
		return _dialogs.Count > 0;
	}

	private GameObject top()
	{
		return _dialogs[_dialogs.Count - 1];
	}
}
