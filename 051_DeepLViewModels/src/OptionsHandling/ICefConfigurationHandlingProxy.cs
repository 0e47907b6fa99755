namespace DeepL.ViewModels.OptionsHandling
{
    /// <summary>
    /// The stored browser configuration, for the views.
    /// </summary>
    public interface ICefConfigurationHandlingProxy
    {
        string? LastStartedCefVersion { get; set; }
    }
}
