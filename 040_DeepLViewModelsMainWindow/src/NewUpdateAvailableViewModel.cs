/*
 * Implements the update notification's commands. Both commands publish an
 * UpdateNotificationStatistic for the user's choice. Restart then calls the injected IRestart, and
 * Close does nothing further. The localized texts are passed through for binding.
 */
namespace DeepL.ViewModels.MainWindow
{
    using System.Windows.Input;
    using DeepL.ViewModels.Helper;
    using DeepL.Models.Statistics.Domain;
    using MrMeeseeks.ResXToViewModelGenerator;
    using DeepL.Utilities.Events;
    using DeepL.ViewModels.Installer;

    internal class NewUpdateAvailableViewModel : INewUpdateAvailableViewModel
    {
        private readonly IEventPublisher eventPublisher;
        public ICommand RestartCommand { get; }

        public ICommand CloseCommand { get; }

        public ICurrentTextsViewModel CurrentTextsViewModel { get; }

        public NewUpdateAvailableViewModel(
            IRestart restart,
            IEventPublisher eventPublisher,
            ICurrentTextsViewModel currentTextsViewModel)
        {
            this.eventPublisher = eventPublisher;

            this.CurrentTextsViewModel = currentTextsViewModel;

            // The Update statistic is published before Restart is called, so the statistic is sent
            // before the restart begins.
            this.RestartCommand = new SimpleCommand(() =>
                {
                    this.SendStatistic(UpdateNotificationStatistic.UserAction.Update);
                    restart.Restart();
                });

            // Closing only records the Close action; this command takes no other step.
            this.CloseCommand = new SimpleCommand(() =>
                {
                    this.SendStatistic(UpdateNotificationStatistic.UserAction.Close);
                });
        }

        private void SendStatistic(UpdateNotificationStatistic.UserAction action)
        {
            this.eventPublisher.Publish(new UpdateNotificationStatistic(action));
        }
    }
}
