using System;
using System.Collections.Generic;

/// <summary>
/// Hands out the program's services, which are created and registered here.
/// </summary>
public static class ServiceLocator
{
	private static readonly Dictionary<Type, object> services = new Dictionary<Type, object> {
		{ typeof(ISettingsService), new SettingsManager () },
		{ typeof(IGameInfoServices), new GameInfoService () },
		{ typeof(IDialogService), new DialogService () }
	};

	public static T Get<T>()
	{
		return (T)services[typeof(T)];
	}
}
