namespace DeepL.Models.OptionsHandling;

public interface ICefConfigurationHandling
{
    /// <summary>
    /// The embedded browser's version at the last start; empty before the first.
    /// </summary>
    string LastStartedCefVersion { get; set; }
}
