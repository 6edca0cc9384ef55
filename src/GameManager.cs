using UnityEngine;

/// <summary>
/// Runs the simulation: StartGame activates every BaseObject in the scene, StopGame puts them back.
/// </summary>
public class GameManager
{
	public static readonly GameManager Instance = new GameManager ();

	// Set by the level editor; false in play.
	public static bool IsEditorMode;

	public static bool IsGameStarted { get; private set; }

	public void StartGame()
	{
		IsGameStarted = true;
		foreach (BaseObject obj in Object.FindObjectsOfType<BaseObject> ())
			obj.Activate ();
	}

	public void StopGame()
	{
		IsGameStarted = false;
		foreach (BaseObject obj in Object.FindObjectsOfType<BaseObject> ())
			obj.Deactivate ();
	}
}
