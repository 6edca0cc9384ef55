/*
 * Typed settings kept by string key, limited to IConvertible values.
 */
using System;

public interface ISettingsService
{
	T Get<T>(string key, T defaultValue) where T : IConvertible;
	void Set<T>(string key, T value) where T : IConvertible;
}
