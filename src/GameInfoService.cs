/// <summary>
/// Keeps the gems in the settings, read and written on every access.
/// </summary>
public class GameInfoService : IGameInfoServices
{
	private const string GEMS_VALUE = "Gems";

	public int Gems {
		get { return ServiceLocator.Get<ISettingsService>().Get<int>(GEMS_VALUE, 0); }
		set { ServiceLocator.Get<ISettingsService>().Set(GEMS_VALUE, value); }
	}
}
