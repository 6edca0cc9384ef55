/*
 * Base for dialogs; CloseAction removes the dialog's whole game object from the scene.
 */
using UnityEngine;

public class BaseDialog : MonoBehaviour
{
	public void CloseAction()
	{
		Destroy (gameObject);
	}
}
