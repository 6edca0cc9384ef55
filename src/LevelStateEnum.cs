/// <summary>
/// A level's progress: locked, current or completed.
/// </summary>
public enum LevelStateEnum
{
	Locked,
	Current,
	Completed
}
