// Stand-in for the NGUI menu kit: only the members that the game's scripts, the example and the tests use.
// Nothing is drawn and tweens end at once.
using UnityEngine;

/// <summary>
/// Reposition lays the children out in rows of maxPerLine cells.
/// </summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200;
	public float cellHeight = 200;
	public int maxPerLine;

	public virtual void Reposition()
	{
		for (int i = 0; i < transform.childCount; i++)
			transform.GetChild(i).localPosition = new Vector3(i % maxPerLine * cellWidth, -(i / maxPerLine) * cellHeight);
	}
}

public class UISprite : MonoBehaviour
{
	public int width;
	public int height;
}

/// <summary>
/// Play records that the tween played and which way.
/// </summary>
public class UIPlayTween : MonoBehaviour
{
	public bool isPlayed;
	public bool isPlayedForward;

	public void Play(bool forward)
	{
		isPlayed = true;
		isPlayedForward = forward;
	}
}

public class TweenRotation : MonoBehaviour
{
	// The rotation is set at once.
	public static void Begin(GameObject go, float duration, Quaternion rot)
	{
		go.transform.eulerAngles = rot.eulerAngles;
	}
}
