namespace DeepL.Views
{
    /// <summary>
    /// The run of the program during removal (uninstall) instead of the app.
    /// </summary>
    public interface IAppRemovalContext
    {
        void Run(string applicationInstanceId);
    }
}
