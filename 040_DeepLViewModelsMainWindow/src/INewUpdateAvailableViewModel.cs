/*
 * Binding contract for the new-update notification: a restart command, a close command, and the
 * current localized texts.
 */
namespace DeepL.ViewModels.MainWindow
{
    using System.Windows.Input;
    using MrMeeseeks.ResXToViewModelGenerator;

    public interface INewUpdateAvailableViewModel
    {
        ICommand RestartCommand { get; }

        ICommand CloseCommand { get; }

        ICurrentTextsViewModel CurrentTextsViewModel { get; }
    }
}
