/*
 * Tests the main menu by sending Unity lifecycle messages by hand and checking console output,
 * dialog state, screen settings and tween flags. Open stores scene arguments, then sends Awake and
 * Start, and PressEscape fakes a key press and sends Update. The last test lays out a grid's
 * background sprites on its own.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	private readonly UIManager menu = new GameObject("UIManager").AddComponent<UIManager>();
	private readonly IDialogService dialogs = ServiceLocator.Get<IDialogService>();
	private readonly UIPlayTween[] tweens;

	public MenuTests()
	{
		var buttonStart = new GameObject("ButtonStart");
		// Both tweens sit on one ButtonStart object, so the first test's check that all of them
		// played forward covers both.
		tweens = new[] { buttonStart.AddComponent<UIPlayTween>(), buttonStart.AddComponent<UIPlayTween>() };
	}

	private void Open(Dictionary<string, object> sceneArguments)
	{
		// The arguments are stored before Awake and Start run, so the menu sees them on startup;
		// the two tests get different results from different arguments.
		ScenesManager.Instance.SceneArguments = sceneArguments;
		// The component is added without a frame running, so Awake and then Start are sent by hand
		// in Unity's usual order.
		menu.gameObject.SendMessage("Awake");
		menu.gameObject.SendMessage("Start");
	}

	private void PressEscape()
	{
		// The faked key is read by the menu's Update, which is why Update is sent right after.
		Input.keyDown = KeyCode.Escape;
		menu.gameObject.SendMessage("Update");
	}

	[Fact]
	public void MenuOpensTheMissionsListAndHandlesItsButtons()
	{
		// Resetting to 0 first means the NeverSleep check below can only pass if opening the menu
		// set it.
		Screen.sleepTimeout = 0;

		Open(new Dictionary<string, object> { { "goToLevels", true } });
		Assert.Contains("Facebook: Init", output.ToString());
		Assert.DoesNotContain("Facebook: Login", output.ToString());
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.All(tweens, tween => Assert.True(tween.isPlayed && tween.isPlayedForward));

		menu.BuyPro();
		Assert.IsType<BuyProDialog>(dialogs.GetLastDialog());
		PressEscape();
		Assert.False(dialogs.HasOpenedDialogs());

		menu.Exit();
		menu.OpenFacebookUrl();
		menu.RateUs();
		Assert.Contains("Android: com.unity3d.player.UnityPlayer.currentActivity.moveTaskToBack(True)", output.ToString());
		Assert.Contains("OpenURL fb://www.facebook.com/examplestudio", output.ToString());
		Assert.Contains("OpenURL https://www.facebook.com/examplestudio", output.ToString());
		Assert.Contains("OpenURL mailto:support@studio.example", output.ToString());
	}

	[Fact]
	public void OnWebGLTheMenuLogsInAndWithoutGoToLevelsTheTweensStayStill()
	{
		Application.platform = RuntimePlatform.WebGLPlayer;
		// The platform is restored in finally so later tests run as LinuxPlayer even if Open
		// throws.
		try {
			Open(new Dictionary<string, object>());
		} finally {
			Application.platform = RuntimePlatform.LinuxPlayer;
		}

		Assert.Contains("Facebook: Login", output.ToString());
		Assert.All(tweens, tween => Assert.False(tween.isPlayed));
	}

	[Fact]
	public void EscapeClosesOnlyTheTopmostDialog()
	{
		PressEscape();
		Assert.False(dialogs.HasOpenedDialogs());

		// Two dialogs of the same type are stacked so the test can tell which one Escape closes.
		dialogs.Open<BuyProDialog>(false);
		var first = dialogs.GetLastDialog();
		dialogs.Open<BuyProDialog>(false);
		PressEscape();

		// The first dialog is still the last one open, so Escape closed only the one opened after
		// it.
		Assert.Same(first, dialogs.GetLastDialog());
	}

	[Fact]
	public void GridSizesAndPlacesItsBackground()
	{
		var grid = new GameObject("Grid").AddComponent<UIGridEx>();
		grid.cellWidth = 200;
		grid.cellHeight = 300;
		grid.maxPerLine = 5;
		// Twenty children at five per line, with 200 by 300 cells, give the background sizes and
		// positions asserted below.
		for (int i = 0; i < 20; i++)
			new GameObject("Level").transform.SetParent(grid.transform);
		grid.BgSpriteTop = new GameObject("Top").AddComponent<UISprite>();
		grid.BgSpriteBottom = new GameObject("Bottom").AddComponent<UISprite>();

		grid.Reposition();

		Assert.Equal(400, grid.BgSpriteTop.width);
		Assert.Equal(600, grid.BgSpriteTop.height);
		Assert.Equal(new Vector3(250, -480, 0), grid.BgSpriteTop.transform.localPosition);
		Assert.Equal(new Vector3(200, -800, 0), grid.BgSpriteBottom.transform.localPosition);
	}
}
