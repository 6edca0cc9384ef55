/// <summary>
/// A BaseObject subtype that adds no members of its own.
/// </summary>
public class RopeConnectableObject : BaseObject
{
}
