namespace DeepL.ViewModels.OptionsHandling
{
    /// <summary>
    /// The developer options the views read.
    /// </summary>
    public interface IReadDeveloperOptionsProxy
    {
        bool SimulateCefError { get; }
    }
}
