/*
 * Builds a localized prompt announcing a new version and exposes a command that asks the injected
 * IRestart to restart.
 */
using DeepL.ViewModels.Helper;
using MrMeeseeks.ResXToViewModelGenerator;
namespace DeepL.ViewModels.Installer;

public class NewVersionNotificationViewModel: ViewModelBase
{
    private readonly IRestart _restart;
    public ICurrentTextsViewModel CurrentTextsViewModel { get; }
    public SimpleCommand Restart { get; }
    public string Text { get; }

    public NewVersionNotificationViewModel(string newVersion, IRestart restart, ICurrentTextsViewModel currentTextsViewModel)
    {
        CurrentTextsViewModel = currentTextsViewModel;
        _restart = restart;
        // Formatted once here from the current texts, so Text does not follow later changes to
        // CurrentTexts.
        Text = string.Format(currentTextsViewModel.CurrentTexts.app_new_version_restart, newVersion);
        Restart = new SimpleCommand(RestartExecute);
    }

    private void RestartExecute() {
        // Passes false as the flag.
        _restart.Restart(false);
    }
}
