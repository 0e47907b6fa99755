using DeepL.Models.Oidc.Api;
using DeepL.Models.Statistics.Domain;
using DeepL.Utilities;
using DeepL.Utilities.Blacklist;
using DeepL.Utilities.Events;
using DeepL.Utilities.Logging;
using DeepL.ViewModels.B2B.BlockUsage;
using DeepL.ViewModels.MainWindow.Display;
using DeepL.ViewModels.TranslationHistory;

namespace DeepL.ViewModels.MainWindow;

/// <summary>
/// What every shortcut observer does before and after it handles a shortcut: the checks that abort it, and the
/// opened statistic with the main window it opens.
/// </summary>
internal abstract class AbstractShortcutObserver
{
    private readonly IProcessBlacklistHandling processBlacklistHandling;
    private readonly ILogger logger;
    private readonly IDisplayMainWindow displayMainWindow;
    private readonly IOidcBusyIndicator oidcBusyIndicator;
    private readonly IB2BAppUsageSpecification b2BAppUsageSpecification;
    private readonly IEventPublisher eventPublisher;

    protected AbstractShortcutObserver(
        IProcessBlacklistHandling processBlacklistHandling,
        ILogger logger,
        ITranslationHistoryViewModel translationHistoryViewModel,
        IDisplayMainWindow displayMainWindow,
        IOidcBusyIndicator oidcBusyIndicator,
        IB2BAppUsageSpecification b2BAppUsageSpecification,
        IEventPublisher eventPublisher)
    {
        this.processBlacklistHandling = processBlacklistHandling;
        this.logger = logger;
        this.displayMainWindow = displayMainWindow;
        this.oidcBusyIndicator = oidcBusyIndicator;
        this.b2BAppUsageSpecification = b2BAppUsageSpecification;
        this.eventPublisher = eventPublisher;
    }

    /// <summary>
    /// A shortcut is dropped while a sign-in is under way, where the organisation blocks the user's free use, and in a
    /// blacklisted process. The triggered statistic is sent for every shortcut that reaches the blacklist check.
    /// </summary>
    protected bool ShouldAbortShortcut(ProcessInfo processInfo)
    {
        if (oidcBusyIndicator.IsBusy)
        {
            logger.Info("Shortcut aborted: a sign-in is under way");
            return true;
        }

        if (!b2BAppUsageSpecification.IsAllowed())
        {
            logger.Info("Shortcut aborted: free usage is blocked");
            return true;
        }

        var result = processBlacklistHandling.Check(processInfo);
        SendShortcutTriggeredStatistic(processInfo, result);
        if (result == ProcessBlacklistResult.Blacklisted)
        {
            logger.Info($"Shortcut aborted: process {processInfo.ProcessName} is blacklisted");
            return true;
        }

        return false;
    }

    /// <summary>
    /// Records how the shortcut opened the app. Every mode but the popup's opens the main window on the translator.
    /// </summary>
    protected void PublishOpenedStatistic(OpenMode openMode, ProcessInfo? processInfo)
    {
        eventPublisher.Publish(new OpenedStatistic { Mode = openMode, Process = processInfo?.ProcessName });
        if (openMode != OpenMode.MiniShortcut)
        {
            displayMainWindow.DisplayWindow(MainWindowPage.Translator);
        }
    }

    protected abstract void SendShortcutTriggeredStatistic(ProcessInfo processInfo, ProcessBlacklistResult isBlacklisted);
}
