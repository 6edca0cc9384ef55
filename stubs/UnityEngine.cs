// Stand-in for the Unity engine (namespaces UnityEngine and UnityEngine.Audio): only the members that the
// game's scripts, the example and the tests use. The engine is not rebuilt: no physics, rendering or frame
// loop. The host (the example or a test) plays the engine's part: it delivers the engine's messages with
// GameObject.SendMessage and sets Input, Time and Application.platform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object
	{
	}
}

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static implicit operator bool(Object obj)
		{
			return (object)obj != null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return GameObject.scene.SelectMany(gameObject => gameObject.GetComponents<T>()).ToArray();
		}

		public static void Destroy(Object obj)
		{
			var component = obj as Component;
			if (component != null) {
				component.gameObject.components.Remove(component);
				return;
			}
			var gameObject = (GameObject)obj;
			gameObject.transform.SetParent(null);
			foreach (var transform in gameObject.GetComponentsInChildren<Transform>())
				GameObject.scene.Remove(transform.gameObject);
		}
	}

	/// <summary>
	/// The live objects of the one scene are kept in the order they were made.
	/// </summary>
	public class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public static GameObject Find(string name)
		{
			return scene.FirstOrDefault(gameObject => gameObject.name == name);
		}

		public T AddComponent<T>() where T : Component
		{
			T component = Activator.CreateInstance<T>();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return GetComponents<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>(GetComponents<T>());
			for (int i = 0; i < transform.childCount; i++)
				found.AddRange(transform.GetChild(i).gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		/// <summary>
		/// Calls the named method, public or private, on each MonoBehaviour of the object.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var behaviour in GetComponents<MonoBehaviour>())
				behaviour.Call(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		private readonly List<string> pendingInvokes = new List<string>();

		// There is no clock: the method waits until the host says that its delay has passed.
		public void Invoke(string methodName, float time)
		{
			pendingInvokes.Add(methodName);
		}

		public void CancelInvoke(string methodName)
		{
			pendingInvokes.RemoveAll(name => name == methodName);
		}

		// The host's part: the delays of all waiting methods have passed.
		public void RunPendingInvokes()
		{
			string[] due = pendingInvokes.ToArray();
			pendingInvokes.Clear();
			foreach (string methodName in due)
				Call(methodName, null);
		}

		// There are no frames: the coroutine runs to its end at once.
		public void StartCoroutine(IEnumerator routine)
		{
			while (routine.MoveNext()) {
			}
		}

		internal void Call(string methodName, object value)
		{
			for (Type type = GetType(); type != null; type = type.BaseType) {
				MethodInfo method = type.GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (method != null) {
					object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
					method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
					return;
				}
			}
		}
	}

	public class Transform : Component
	{
		private Transform parent;
		private readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 eulerAngles;

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		// The world position stays, as with the engine's default.
		public void SetParent(Transform newParent)
		{
			Vector3 worldPosition = position;
			if (parent != null)
				parent.children.Remove(this);
			parent = newParent;
			if (parent != null)
				parent.children.Add(this);
			position = worldPosition;
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public float magnitude {
			get { return (float)Math.Sqrt(x * x + y * y); }
		}

		public static implicit operator Vector3(Vector2 vector)
		{
			return new Vector3(vector.x, vector.y, 0);
		}

		public static implicit operator Vector2(Vector3 vector)
		{
			return new Vector2(vector.x, vector.y);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero {
			get { return new Vector3(0, 0, 0); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		// t is clamped to 0..1, as in the engine.
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0, 1);
		}
	}

	/// <summary>
	/// Keeps the Euler angles it was made from.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { eulerAngles = new Vector3(x, y, z) };
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red {
			get { return new Color(1, 0, 0); }
		}

		public static Color green {
			get { return new Color(0, 1, 0); }
		}

		public static Color white {
			get { return new Color(1, 1, 1); }
		}
	}

	public struct Color32
	{
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color(Color32 color)
		{
			return new Color(color.r / 255f, color.g / 255f, color.b / 255f, color.a / 255f);
		}
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			extents = size * 0.5f;
		}

		public Vector3 min {
			get { return center - extents; }
		}

		public Vector3 max {
			get { return center + extents; }
		}
	}

	/// <summary>
	/// Camera.main is the first camera added. One screen pixel is one world unit.
	/// </summary>
	public class Camera : Behaviour
	{
		public static Camera main {
			get { return FindObjectsOfType<Camera>().FirstOrDefault(); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return position;
		}
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	/// <summary>
	/// The player's input, set by the host. keyDown is the key pressed in this frame.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static int touchCount;
		public static KeyCode keyDown;

		public static bool GetKeyDown(KeyCode key)
		{
			return key == keyDown;
		}
	}

	/// <summary>
	/// The clock, set by the host.
	/// </summary>
	public static class Time
	{
		public static float fixedTime;
		public static float deltaTime;
		public static float timeSinceLevelLoad;
	}

	/// <summary>
	/// There is no asset store: Load gives a new object of the type, named after the path.
	/// </summary>
	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance)
		{
			var asset = (Object)Activator.CreateInstance(systemTypeInstance);
			asset.name = path;
			return asset;
		}
	}

	public class Material : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class SpriteRenderer : Behaviour
	{
		public Color color = Color.white;
		public Material material;
		public int sortingOrder;
	}

	public enum RigidbodyType2D
	{
		Dynamic,
		Kinematic,
		Static
	}

	public class Rigidbody2D : Component
	{
		public RigidbodyType2D bodyType;
		public float gravityScale = 1;
	}

	/// <summary>
	/// The bounds are centred on the object; only a BoxCollider2D gives them a size.
	/// </summary>
	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		public Bounds bounds {
			get {
				var box = this as BoxCollider2D;
				return new Bounds(transform.position, box != null ? box.size : new Vector2());
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size;
	}

	public class PolygonCollider2D : Collider2D
	{
	}

	public class Collision2D
	{
		public Vector2 relativeVelocity;
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		public string playingState;

		public void Rebind()
		{
			playingState = null;
		}

		public void Play(string stateName, int layer, float normalizedTime)
		{
			playingState = stateName;
		}
	}

	public class AudioSource : Behaviour
	{
		private float _volume = 1;
		public AudioClip clip;
		public Audio.AudioMixerGroup outputAudioMixerGroup;
		public bool playOnAwake = true;

		public bool isPlaying { get; private set; }

		public float volume {
			get { return _volume; }
			set { _volume = Math.Clamp(value, 0, 1); }
		}

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class WaitForSeconds
	{
		public WaitForSeconds(float seconds)
		{
		}
	}

	/// <summary>
	/// A key store in memory. Save has nothing to flush.
	/// </summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			values[key] = value;
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}

		public static int GetInt(string key)
		{
			return Get(key, 0);
		}

		public static float GetFloat(string key)
		{
			return Get(key, 0f);
		}

		public static string GetString(string key)
		{
			return Get(key, "");
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			values.Clear();
		}

		public static void Save()
		{
		}

		private static T Get<T>(string key, T defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}
	}

	public enum RuntimePlatform
	{
		LinuxPlayer,
		WebGLPlayer
	}

	/// <summary>
	/// platform is set by the host; a desktop player by default. Nothing opens here: OpenURL prints
	/// the address.
	/// </summary>
	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	/// <summary>
	/// Stands in for Android's Java side: each call is printed.
	/// </summary>
	public class AndroidJavaObject : IDisposable
	{
		private readonly string className;

		public AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public T GetStatic<T>(string fieldName)
		{
			Console.WriteLine("Android: " + className + "." + fieldName);
			return (T)(object)new AndroidJavaObject(className + "." + fieldName);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Console.WriteLine("Android: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
			return default(T);
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
