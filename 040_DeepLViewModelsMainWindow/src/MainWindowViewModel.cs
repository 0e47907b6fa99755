using System;
using System.Threading.Tasks;
using DeepL.Models.Oidc.Api;
using DeepL.Models.Session;
using DeepL.Models.Statistics.Domain;
using DeepL.Utilities.DI;
using DeepL.Utilities.Events;
using DeepL.Utilities.Logging;
using DeepL.ViewModels.Oidc.Display;

namespace DeepL.ViewModels.MainWindow
{
    sealed class MainWindowViewModel : IMainWindowViewModel, IContainerInstance
    {
        private readonly IEventPublisher eventPublisher;
        private readonly ISessionManager sessionManager;
        private readonly IInactiveSubscriptionChecker inactiveSubscriptionChecker;
        private readonly IDisplayInactiveSubscriptionView displayInactiveSubscriptionView;
        private readonly ILogger logger;

        public MainWindowViewModel(
            IEventPublisher eventPublisher,
            ISessionManager sessionManager,
            IInactiveSubscriptionChecker inactiveSubscriptionChecker,
            IDisplayInactiveSubscriptionView displayInactiveSubscriptionView,
            ILogger logger)
        {
            this.eventPublisher = eventPublisher;
            this.sessionManager = sessionManager;
            this.inactiveSubscriptionChecker = inactiveSubscriptionChecker;
            this.displayInactiveSubscriptionView = displayInactiveSubscriptionView;
            this.logger = logger;
        }

        /// <summary>
        /// When false, the opened and closed statistics are dropped (the window is shown or hidden by the program).
        /// </summary>
        public bool CanPublishStatistics { get; set; } = true;

        public void PublishOpenedByDocumentStatistic() => PublishEvent(new OpenedStatistic { Mode = OpenMode.Document });

        /// <summary>
        /// The main window belongs to no other process, so the process is empty (a null one is not sent).
        /// </summary>
        public void PublishClosedStatistic() => PublishEvent(new ClosedStatistic { Process = string.Empty });

        /// <summary>
        /// The user is active in the main window: the session goes on.
        /// </summary>
        public void SignalActivity() => sessionManager.Signal();

        /// <summary>
        /// Runs when the user opened the window: a subscription that is no longer active is told at once.
        /// </summary>
        public void ShowStartDialogsIfNeeded() => _ = ShowStartDialogsAsync();

        private async Task ShowStartDialogsAsync()
        {
            try
            {
                if (await inactiveSubscriptionChecker.CheckAsync() == InactiveSubscriptionCheckResult.InactiveSubscription)
                {
                    displayInactiveSubscriptionView.Show();
                }
            }
            catch (Exception e)
            {
                logger.Warning("Could not check the subscription: {Exception}", e);
            }
        }

        private void PublishEvent(object message)
        {
            if (CanPublishStatistics)
            {
                eventPublisher.Publish(message);
            }
        }
    }
}
