using DeepL.ViewModels.Dialogs;
using DeepL.ViewModels.Dialogs.Display;

namespace DeepL.Views.Dialogs;

/// <summary>
/// Asks the user for the credentials of a proxy server in a modal dialog.
/// </summary>
internal class DisplayChooseProxyCredentials(Func<string, ChooseProxyCredentialsViewModel> viewModelFactory) : IDisplayChooseProxyCredentials
{
    private readonly Func<string, ChooseProxyCredentialsViewModel> viewModelFactory = viewModelFactory;

    public ChosenCredentials? Show(string proxyHost)
    {
        var viewModel = viewModelFactory(proxyHost);
        viewModel.PublishOpenedStatistic();
        new ChooseCredentialsWindow(viewModel).ShowDialog();
        return viewModel.DialogResult ? viewModel.ChosenCredentials : null;
    }
}
