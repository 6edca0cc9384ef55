using System.Linq;
using UnityEngine;

/// <summary>
/// The open dialogs are the BaseDialogs in the scene, the last opened on top.
/// </summary>
public class DialogService : IDialogService
{
	public void Open<T>(bool closeOpened) where T : BaseDialog
	{
		if (closeOpened) {
			foreach (BaseDialog dialog in Object.FindObjectsOfType<BaseDialog> ())
				dialog.CloseAction ();
		}
		new GameObject (typeof(T).Name).AddComponent<T> ();
	}

	public bool HasOpenedDialogs()
	{
		return Object.FindObjectsOfType<BaseDialog> ().Any ();
	}

	public BaseDialog GetLastDialog()
	{
		return Object.FindObjectsOfType<BaseDialog> ().Last ();
	}
}
