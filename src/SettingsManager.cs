/*
 * Stores typed settings in PlayerPrefs, which only holds int, float and string. Bools go through
 * int and come back via Convert.ChangeType. The interface methods forward to the static ones, so
 * ServiceLocator users and static callers share the same keys.
 */
using System;
using UnityEngine;

public class SettingsManager : ISettingsService
{
	public static T ConvertValue<T, U>(U value) where U : IConvertible
	{
		return (T)Convert.ChangeType(value, typeof(T));
	}
	public static void Set<T>(string key, T value) where T : IConvertible
	{
		if (typeof(T) == typeof(int)) {
			PlayerPrefs.SetInt (key, ConvertValue<int, T> (value));
		} else if (typeof(T) == typeof(string)) {
			PlayerPrefs.SetString (key, ConvertValue<string, T> (value));
		} else if (typeof(T) == typeof(bool)) {
			// Convert.ChangeType turns true into 1 and false into 0.
			PlayerPrefs.SetInt (key, ConvertValue<int, T> (value));
		} else if (typeof(T) == typeof(float)) {
			// For any other type nothing is written, though PlayerPrefs.Save still runs.
			PlayerPrefs.SetFloat (key, ConvertValue<float, T> (value));
		}
		PlayerPrefs.Save();
	}
	public static T Get<T>(string key, T defaultValue)where T:IConvertible{
		if (PlayerPrefs.HasKey (key) == false)
			return defaultValue;

		if (typeof(T) == typeof(int))
			return ConvertValue<T,int>(PlayerPrefs.GetInt(key));
		if (typeof(T) == typeof(string))
			return ConvertValue<T,string>(PlayerPrefs.GetString(key));
		// Reads the stored int back; any nonzero value converts to true.
		if (typeof(T) == typeof(bool))
			return ConvertValue<T,int>(PlayerPrefs.GetInt(key));
		if (typeof(T) == typeof(float))
			return ConvertValue<T,float>(PlayerPrefs.GetFloat(key));

		// Other types return their default even when the key exists.
		return default(T);
	}
	T ISettingsService.Get<T>(string key, T defaultValue){
		return Get(key, defaultValue);
	}
	void ISettingsService.Set<T>(string key, T value){
		Set(key, value);
	}
	public static bool IsFBConnected{
		get { return SettingsManager.Get("IsFBConnected",false); }
		set { SettingsManager.Set("IsFBConnected", value);}
	}
}
