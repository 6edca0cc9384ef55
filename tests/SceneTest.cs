using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene and empty prefs, in play with the game stopped, and reads
/// what the stand-ins print.
/// </summary>
public abstract class SceneTest
{
	protected readonly StringWriter output = new StringWriter();

	protected SceneTest()
	{
		foreach (Transform transform in UnityEngine.Object.FindObjectsOfType<Transform>())
			UnityEngine.Object.Destroy(transform.gameObject);
		PlayerPrefs.DeleteAll();
		GameManager.IsEditorMode = false;
		GameManager.Instance.StopGame();
		Input.keyDown = KeyCode.None;
		Console.SetOut(output);
	}
}
