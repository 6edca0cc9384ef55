using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Builds a level scene as the game's level scenes have it, for the example and the tests.
/// </summary>
public static class LevelScene
{
	/// <summary>
	/// The two cameras and FeedbackControl, whose screen bounds run from -50 to 50 on both axes.
	/// </summary>
	public static FeedbackControl Build()
	{
		new GameObject("GameCamera").AddComponent<Camera>();
		new GameObject("UICamera").AddComponent<Camera>();
		var feedback = new GameObject("FeedbackControl").AddComponent<FeedbackControl>();
		feedback.ScreenBounds = feedback.gameObject.AddComponent<BoxCollider2D>();
		feedback.ScreenBounds.size = new Vector2(100, 100);
		return feedback;
	}

	/// <summary>
	/// A draggable 10 by 10 object with a sound, placed as in the editor (kinematic, a trigger).
	/// </summary>
	public static T AddObject<T>(string name, Vector3 position) where T : BaseObject
	{
		var gameObject = new GameObject(name);
		gameObject.transform.position = position;
		gameObject.AddComponent<SpriteRenderer>();
		gameObject.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
		var collider = gameObject.AddComponent<BoxCollider2D>();
		collider.size = new Vector2(10, 10);
		collider.isTrigger = true;
		var obj = gameObject.AddComponent<T>();
		obj.IsDraggable = true;
		obj.ObjectSound = new AudioClip();
		obj.ObjectSoundMixerGroup = new AudioMixerGroup();
		return obj;
	}
}
