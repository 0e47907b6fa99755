using System;
using System.Globalization;
using DeepL.Utilities.DI;

namespace DeepL.Models.Configuration;

/// <summary>
/// Values come from environment variables named after the setting; a value that does not convert to the asked type
/// counts as not set.
/// </summary>
internal sealed class AppConfiguration : IAppConfiguration, IContainerInstance
{
    public T GetValueOrDefault<T>(string name, T defaultValue)
    {
        var value = Environment.GetEnvironmentVariable(name);
        if (value is null)
        {
            return defaultValue;
        }

        try
        {
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }
        catch (Exception e) when (e is FormatException or InvalidCastException or OverflowException)
        {
            return defaultValue;
        }
    }

    public AppConfigurationSource? GetSource(string name) =>
        Environment.GetEnvironmentVariable(name) is null ? null : AppConfigurationSource.EnvironmentVariable;
}
