/// <summary>
/// Exposes sound and music volume as properties that read from and write straight to the settings
/// service looked up at construction. Each property returns 0.5 while nothing is stored.
/// </summary>
public class AudioSettings
{
	private const string SOUND_VALUE = "SoundVolume";
	private const string MUSIC_VALUE = "MusicVolume";
	private ISettingsService settings;

	public AudioSettings(){
		settings = ServiceLocator.Get<ISettingsService>();
	}

	public float SoundVolume {
		get {return settings.Get<float>(SOUND_VALUE, 0.5f);}
		set { settings.Set(SOUND_VALUE, value);}
	}

	public float MusicVolume {
		get {return settings.Get<float>(MUSIC_VALUE, 0.5f);}
		set { settings.Set(MUSIC_VALUE, value);}
	}

	public void Load()
	{
	}

	public void Save()
	{
	}

}
