/*
 * Checks a level object's behaviour with the test playing the engine: each test builds two
 * cameras, FeedbackControl with -50..50 bounds and a 10 by 10 ball at the origin, then delivers
 * messages, input and time by hand. Drag stands for one frame of dragging: press near the ball,
 * move the pointer, deliver LateUpdate. GameManager's StartGame and StopGame reach every
 * BaseObject in the scene, so objects a test adds take part in the run too.
 */
using UnityEngine;
using Xunit;

public class LevelObjectTests : SceneTest
{
	private readonly FeedbackControl feedback;
	private readonly BallObject ball;

	/// <summary>
	/// xUnit makes a new instance for each test, so every test starts from this scene.
	/// </summary>
	public LevelObjectTests()
	{
		feedback = LevelScene.Build();
		ball = LevelScene.AddObject<BallObject>("Ball", Vector3.zero);
	}

	private void Drag(Vector3 pointer, float time)
	{
		ball.gameObject.SendMessage("Start");
		// Pressed 2 units right of the ball, so the grab offset is (2, 0) and the ball stays 2
		// left of the pointer.
		Input.mousePosition = ball.transform.position + new Vector3(2, 0, 0);
		Time.fixedTime = 0;
		ball.Press(true, false);
		Input.mousePosition = pointer;
		// The pointer moves only after this much time since the press at 0; the short press test
		// shows 0.05 is too soon to drag.
		Time.fixedTime = time;
		Time.deltaTime = 0.02f;
		ball.gameObject.SendMessage("LateUpdate");
	}

	[Fact]
	public void StartSetsUpSoundAndOutline()
	{
		// A child sprite named SHADOW; the outline material must reach only the ball's own
		// renderer.
		var shadow = new GameObject("SHADOW");
		shadow.transform.SetParent(ball.transform);
		var shadowRenderer = shadow.AddComponent<SpriteRenderer>();

		ball.gameObject.SendMessage("Start");

		Assert.False(string.IsNullOrEmpty(ball.ObjectID));
		Assert.Same(feedback, ball.FeedbackCntrol);
		var source = ball.GetComponent<AudioSource>();
		Assert.Same(ball.ObjectSound, source.clip);
		Assert.Same(ball.ObjectSoundMixerGroup, source.outputAudioMixerGroup);
		Assert.False(source.playOnAwake);
		// Resources.Load names the asset after its path, so the name shows which material was
		// loaded.
		Assert.Equal("Materials/SpriteOutline", ball.GetComponent<SpriteRenderer>().material.name);
		Assert.Null(shadowRenderer.material);
	}

	[Fact]
	public void PressedObjectIsSelectedRaisedAndFollowsThePointerWithItsGrabOffset()
	{
		// Pressed at (12, 10); pointer (22, 15) minus the offset (2, 0) gives (20, 15).
		ball.transform.position = new Vector3(10, 10, 0);

		Drag(new Vector3(22, 15, 0), 0.2f);

		Assert.Same(ball, feedback.ActiveObject);
		Assert.Equal(4, ball.GetComponent<SpriteRenderer>().sortingOrder);
		Assert.Equal(new Vector3(20, 15, 0), ball.transform.position);
	}

	/// <summary>
	/// Bounds reach 50 and the ball's half size is 5, so its centre stays within -45..45: pointer
	/// 92 less offset 2 wants 90 and is kept at 45; pointer (2, 90) wants (0, 90) and is kept at
	/// (0, 45).
	/// </summary>
	[Theory]
	[InlineData(92, 0, 45, 0)]
	[InlineData(-88, 0, -45, 0)]
	[InlineData(2, 90, 0, 45)]
	[InlineData(2, -90, 0, -45)]
	public void DragIsKeptInsideTheScreenBounds(float x, float y, float keptX, float keptY)
	{
		Drag(new Vector3(x, y, 0), 0.2f);

		Assert.Equal(new Vector3(keptX, keptY, 0), ball.transform.position);
	}

	[Fact]
	public void ShortPressDoesNotMoveTheObject()
	{
		// Moved after 0.05 only, the ball stays at the origin.
		Drag(new Vector3(30, 30, 0), 0.05f);

		Assert.Equal(Vector3.zero, ball.transform.position);
	}

	[Fact]
	public void SelectedObjectOverAnotherIsForbiddenAndOtherPressesAreIgnored()
	{
		var other = LevelScene.AddObject<BallObject>("Other", Vector3.zero);
		other.gameObject.SendMessage("Start");
		ball.gameObject.SendMessage("Start");
		var otherCollider = other.GetComponent<Collider2D>();
		var sprite = ball.GetComponent<SpriteRenderer>();
		// The ball is selected first, so the other's press below must not take the selection.
		ball.OnPress(true);

		ball.gameObject.SendMessage("OnTriggerEnter2D", otherCollider);
		Assert.True(ball.ForbiddenPosition);
		Assert.True(feedback.IsForbiddenPosition);
		Assert.Equal(Color.red, sprite.color);
		other.OnPress(true);
		Assert.Same(ball, feedback.ActiveObject);

		// StartCoroutine runs the routine to its end at once, so this checks its final colour
		// stays red while forbidden.
		ball.StartCoroutine(ball.SetAnimForbidden(2));
		Assert.Equal(Color.red, sprite.color);

		ball.gameObject.SendMessage("OnTriggerExit2D", otherCollider);
		Assert.False(feedback.IsForbiddenPosition);
		Assert.Equal(Color.white, sprite.color);
		ball.gameObject.SendMessage("OnTriggerStay2D", otherCollider);
		Assert.True(feedback.IsForbiddenPosition);

		// Green first, so white afterwards can only come from the routine.
		sprite.color = Color.green;
		ball.StartCoroutine(ball.SetSpriteAnimColor());
		Assert.Equal(Color.white, sprite.color);
	}

	[Fact]
	public void TurnFlipsAroundY()
	{
		ball.Turn();
		Assert.Equal(180, ball.transform.eulerAngles.y);
		ball.Turn();
		Assert.Equal(0, ball.transform.eulerAngles.y);
	}

	[Fact]
	public void PressDuringARunStopsTheGameAndPutsTheObjectsBack()
	{
		var body = ball.GetComponent<Rigidbody2D>();
		var collider = ball.GetComponent<Collider2D>();
		// Placed at (10, 20) before Start and StartGame; the run then moves and rotates it, and
		// the press must bring back both.
		ball.transform.position = new Vector3(10, 20, 0);
		ball.gameObject.SendMessage("Start");

		GameManager.Instance.StartGame();
		// A running object becomes a solid dynamic body; before the run it is a kinematic trigger.
		Assert.Equal(RigidbodyType2D.Dynamic, body.bodyType);
		Assert.False(collider.isTrigger);
		ball.transform.position = new Vector3(10, -30, 0);
		ball.transform.eulerAngles = new Vector3(0, 0, 90);

		ball.OnPress(true);
		Assert.False(GameManager.IsGameStarted);
		Assert.Equal(new Vector3(10, 20, 0), ball.transform.position);
		Assert.Equal(Vector3.zero, ball.transform.eulerAngles);
		Assert.Equal(RigidbodyType2D.Kinematic, body.bodyType);
		Assert.True(collider.isTrigger);
	}

	[Fact]
	public void HintInPlayIsInvisibleStillAndNotSolid()
	{
		ball.isHintObject = true;
		var shadow = ball.gameObject.AddComponent<Shadow>();
		var body = ball.GetComponent<Rigidbody2D>();
		// Dynamic before Start, so Kinematic below comes from the hint handling, not from the
		// scene's setup.
		body.bodyType = RigidbodyType2D.Dynamic;

		ball.gameObject.SendMessage("Start");
		GameManager.Instance.StartGame();

		Assert.Equal(0, ball.GetComponent<SpriteRenderer>().color.a);
		Assert.False(ball.GetComponent<Collider2D>().enabled);
		Assert.True(ball.GetComponent<Collider2D>().isTrigger);
		Assert.False(shadow.enabled);
		Assert.Equal(RigidbodyType2D.Kinematic, body.bodyType);
		Assert.Null(ball.GetComponent<AudioSource>());
	}

	[Fact]
	public void HintInTheEditorIsGreenAndRuns()
	{
		// With IsEditorMode set, the same hint stays visible in green, moves and keeps its sound.
		GameManager.IsEditorMode = true;
		ball.isHintObject = true;

		ball.gameObject.SendMessage("Start");
		GameManager.Instance.StartGame();

		Assert.Equal(Color.green, ball.GetComponent<SpriteRenderer>().color);
		Assert.Equal(RigidbodyType2D.Dynamic, ball.GetComponent<Rigidbody2D>().bodyType);
		Assert.NotNull(ball.GetComponent<AudioSource>());
	}

	[Fact]
	public void BallCollisionPlaysItsSoundBySpeed()
	{
		ball.gameObject.SendMessage("Start");

		// Relative velocity (3, 4) has magnitude 5, and the expected volume is 5/6.
		ball.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { relativeVelocity = new Vector2(3, 4) });

		var source = ball.GetComponent<AudioSource>();
		Assert.Equal(5 / 6f, source.volume);
		Assert.True(source.isPlaying);
	}

	[Fact]
	public void BalloonPopsAndIsResetWithTheRun()
	{
		var balloon = LevelScene.AddObject<BalloonObject>("Balloon", Vector3.zero);
		balloon.gameObject.AddComponent<PolygonCollider2D>();
		var animator = balloon.gameObject.AddComponent<Animator>();
		var shadow = balloon.gameObject.AddComponent<Shadow>();
		balloon.gameObject.SendMessage("Start");
		GameManager.Instance.StartGame();

		balloon.Explode();
		balloon.RunPendingInvokes();
		Assert.True(balloon.IsExploded);
		Assert.Equal("balloon", animator.playingState);
		Assert.False(balloon.GetComponent<SpriteRenderer>().enabled);
		Assert.False(balloon.GetComponent<PolygonCollider2D>().enabled);
		Assert.Equal(1, balloon.GetComponent<Rigidbody2D>().gravityScale);
		Assert.False(shadow.enabled);
		Assert.True(balloon.GetComponent<AudioSource>().isPlaying);

		// StopGame must undo the pop: gravity back to -1.5, animator held at speed 0, sound
		// stopped.
		GameManager.Instance.StopGame();
		Assert.True(balloon.GetComponent<SpriteRenderer>().enabled);
		Assert.True(balloon.GetComponent<PolygonCollider2D>().enabled);
		Assert.Equal(-1.5f, balloon.GetComponent<Rigidbody2D>().gravityScale);
		Assert.Equal(0, animator.speed);
		Assert.True(shadow.enabled);
		Assert.False(balloon.GetComponent<AudioSource>().isPlaying);

		// A reset before the pop has finished keeps the balloon whole.
		GameManager.Instance.StartGame();
		balloon.Explode();
		GameManager.Instance.StopGame();
		balloon.RunPendingInvokes();
		Assert.True(balloon.GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(-1.5f, balloon.GetComponent<Rigidbody2D>().gravityScale);
	}

	[Fact]
	public void HintBalloonStaysHiddenWhenTheRunIsReset()
	{
		var balloon = LevelScene.AddObject<BalloonObject>("Balloon", Vector3.zero);
		balloon.isHintObject = true;
		var collider = balloon.gameObject.AddComponent<PolygonCollider2D>();
		balloon.gameObject.AddComponent<Animator>();
		var shadow = balloon.gameObject.AddComponent<Shadow>();
		balloon.gameObject.SendMessage("Start");

		// Even after a run and its reset, a hint balloon keeps its collider and shadow off.
		GameManager.Instance.StartGame();
		GameManager.Instance.StopGame();

		Assert.False(collider.enabled);
		Assert.False(shadow.enabled);
	}
}
