// Plays the engine's part: builds the scenes as the game has them, delivers the engine's messages and
// the player's input, and prints what each step did, read from the objects' own state.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Console.WriteLine("== Menu, opened with goToLevels");
		// Two tweens on ButtonStart; the print below shows each one's direction, and a tween never
		// played also reads false.
		var buttonStart = new GameObject("ButtonStart");
		buttonStart.AddComponent<UIPlayTween>();
		buttonStart.AddComponent<UIPlayTween>();
		var menu = new GameObject("UIManager");
		menu.AddComponent<UIManager>();
		// Set before the manager's Awake and Start are delivered, as the scene that opens the menu
		// would set it.
		ScenesManager.Instance.SceneArguments["goToLevels"] = true;
		menu.SendMessage("Awake");
		menu.SendMessage("Start");
		foreach (UIPlayTween tween in buttonStart.GetComponents<UIPlayTween>())
			Console.WriteLine("missions tween played forward: " + tween.isPlayedForward);
		// GetLastDialog scans the scene in creation order, so it returns the newest dialog.
		var dialogs = ServiceLocator.Get<IDialogService>();
		menu.GetComponent<UIManager>().BuyPro();
		Console.WriteLine("Buy Pro, open dialog: " + dialogs.GetLastDialog().gameObject.name);
		// GetKeyDown compares with keyDown, so Escape is down for this one Update only and cleared
		// after it.
		Input.keyDown = KeyCode.Escape;
		menu.SendMessage("Update");
		Input.keyDown = KeyCode.None;
		Console.WriteLine("Escape, dialogs open: " + dialogs.HasOpenedDialogs());

		Console.WriteLine("== Level");
		var feedback = LevelScene.Build();
		var ball = LevelScene.AddObject<BallObject>("Ball", new Vector3(-20, 0, 0));
		var balloon = LevelScene.AddObject<BalloonObject>("Balloon", new Vector3(20, 0, 0));
		balloon.gameObject.AddComponent<PolygonCollider2D>();
		balloon.gameObject.AddComponent<Animator>();
		balloon.gameObject.AddComponent<Shadow>();
		ball.gameObject.SendMessage("Start");
		balloon.gameObject.SendMessage("Start");
		Console.WriteLine("Start, ball has a sound: " + (ball.GetComponent<AudioSource>() != null));

		// Pressed at the ball's centre, so the grab offset is zero; Time.fixedTime has not been
		// set yet, so the press is at 0.
		Input.mousePosition = new Vector3(-20, 0, 0);
		ball.OnPress(true);
		// After 0.2 the press counts as a drag, and y is kept at 50 - 5 = 45, so this prints (-10,
		// 45).
		Input.mousePosition = new Vector3(-10, 80, 0);
		Time.fixedTime = 0.2f;
		Time.deltaTime = 0.02f;
		ball.gameObject.SendMessage("LateUpdate");
		ball.OnPress(false);
		Console.WriteLine("ball selected: " + (feedback.ActiveObject == ball) + ", dragged to " + Show(ball.transform.position));

		GameManager.Instance.StartGame();
		Console.WriteLine("StartGame, ball body: " + ball.GetComponent<Rigidbody2D>().bodyType);
		// Relative speed 3; the ball test expects volume 5/6 for a speed of 5.
		ball.transform.position = new Vector3(-10, -45, 0);
		ball.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { relativeVelocity = new Vector2(0, 3) });
		Console.WriteLine("ball hits the floor, sound volume: " + ball.GetComponent<AudioSource>().volume);
		// RunPendingInvokes runs every method queued with Invoke, as if its delay had passed.
		balloon.Explode();
		balloon.RunPendingInvokes();
		Console.WriteLine("balloon popped: " + balloon.IsExploded + ", visible: " + balloon.GetComponent<SpriteRenderer>().enabled);
		// The level test expects a press during a run to stop the game and put the objects back.
		ball.OnPress(true);
		Console.WriteLine("press, game started: " + GameManager.IsGameStarted + ", ball at " + Show(ball.transform.position)
			+ ", balloon visible: " + balloon.GetComponent<SpriteRenderer>().enabled);

		Console.WriteLine("== Level 1 completed with two bonuses");
		bool gameCompleted;
		StorageManager.Levels.SetLeveleCompleted(1, 3, 120, new List<string> { "bonus1", "bonus2" }, out gameCompleted);
		// Items is read from 0, so level 1 is Items[0] and level 2 is Items[1].
		LevelInfoItem level1 = StorageManager.Levels.Items[0];
		// Gems is read through the settings service on each access.
		Console.WriteLine("gems: " + ServiceLocator.Get<IGameInfoServices>().Gems + ", stars: " + level1.StarsCount
			+ ", level 2: " + StorageManager.Levels.Items[1].State);
	}

	/// <summary>
	/// Prints x and y only; z is dropped.
	/// </summary>
	private static string Show(Vector3 position)
	{
		return "(" + position.x + ", " + position.y + ")";
	}
}
