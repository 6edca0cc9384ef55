/// <summary>
/// The player's gem count, read and written as a property.
/// </summary>
public interface IGameInfoServices
{
	int Gems { get; set; }
}
