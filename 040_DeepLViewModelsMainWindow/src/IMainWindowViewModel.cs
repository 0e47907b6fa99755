namespace DeepL.ViewModels.MainWindow
{
    /// <summary>
    /// What the main window reports and asks for beyond its state.
    /// </summary>
    public interface IMainWindowViewModel
    {
        bool CanPublishStatistics { get; set; }

        void PublishOpenedByDocumentStatistic();

        void PublishClosedStatistic();

        void SignalActivity();

        void ShowStartDialogsIfNeeded();
    }
}
