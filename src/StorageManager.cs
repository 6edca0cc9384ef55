/*
 * Holds static level progress and audio settings, created and loaded once by the static
 * constructor on first use of the class. ClearAll deletes every stored preference but leaves the
 * already loaded objects unchanged.
 */
using UnityEngine;

public static class StorageManager
{
    public static LevelsInfo Levels;

    public static readonly AudioSettings Audio;

    static StorageManager()
    {
        Levels = new LevelsInfo();
        Audio = new AudioSettings();
        LoadSettings();
    }

    private static void LoadSettings()
    {
        Levels.Load();
        Audio.Load();
    }

    private static void SaveSettings()
    {
        Levels.Save();
		Audio.Save();
    }

    public static void ClearAll()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }
}
