using System.Collections.Generic;

public class ScenesManager
{
	public static readonly ScenesManager Instance = new ScenesManager ();

	/// <summary>
	/// Set by the scene that opens the next one.
	/// </summary>
	public Dictionary<string, object> SceneArguments = new Dictionary<string, object> ();

	public T GetSceneArgument<T>(string name)
	{
		object value;
		return SceneArguments.TryGetValue (name, out value) ? (T)value : default(T);
	}
}
