namespace DeepL.Views
{
    /// <summary>
    /// Keeps every window's flow direction to the UI culture.
    /// </summary>
    public interface IWindowFlowDirectionUpdater
    {
        void RegisterEventHandler();
    }
}
