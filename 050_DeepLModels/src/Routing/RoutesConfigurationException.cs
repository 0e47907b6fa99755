namespace DeepL.Models.Routing;

/// <summary>
/// The settings hold an address that cannot be used.
/// </summary>
public class RoutesConfigurationException : Exception
{
    public RoutesConfigurationException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
