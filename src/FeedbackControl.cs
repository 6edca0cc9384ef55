using UnityEngine;

/// <summary>
/// Keeps the selected object and tells whether it stands in a forbidden position.
/// </summary>
public class FeedbackControl : MonoBehaviour
{
	// A dragged object is kept inside these bounds.
	public BoxCollider2D ScreenBounds;

	public BaseObject ActiveObject { get; private set; }
	public bool IsForbiddenPosition { get; private set; }

	public void SetActiveGameObject(BaseObject obj)
	{
		ActiveObject = obj;
	}

	public void ForbiddenPosition(bool isForbidden)
	{
		IsForbiddenPosition = isForbidden;
		if (ActiveObject != null)
			ActiveObject.SetSpriteColor (isForbidden ? Color.red : Color.white);
	}

	public void Disable()
	{
		ActiveObject = null;
	}
}
