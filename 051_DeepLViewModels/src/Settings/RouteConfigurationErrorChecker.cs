/*
 * Validates the configured server address and service routes and tells the user once about any
 * that are invalid. CheckRouteConfigurationsAndShowDialog materializes the lazy GetErrors
 * sequence, then shows one message box naming every failing setting. It returns early when nothing
 * fails or when the box has already been shown. The isShown flag lives as long as the instance, so
 * later calls stay silent even if the errors change.
 */
using DeepL.ViewModels.Dialogs.Display;

namespace DeepL.ViewModels.Settings;

/// <summary>
/// The main address must be an absolute http(s) address and every route an absolute or relative
/// address; the ones that are not are listed once in a message box.
/// </summary>
internal sealed class RouteConfigurationErrorChecker : IRouteConfigurationErrorChecker
{
    private readonly ISettings settings;
    private readonly IDisplayMessageBox displayMessageBox;
    /// <summary>
    /// Set before the dialog opens, so only the first call that finds errors shows anything.
    /// </summary>
    private bool isShown;

    public RouteConfigurationErrorChecker(ISettings settings, IDisplayMessageBox displayMessageBox)
    {
        this.settings = settings;
        this.displayMessageBox = displayMessageBox;
    }

    public void CheckRouteConfigurationsAndShowDialog()
    {
        // ToList runs the iterator once, so the count check and the joined message use the same
        // result.
        var errors = GetErrors().ToList();
        if (errors.Count == 0 || isShown)
        {
            return;
        }

        isShown = true;
        displayMessageBox.ShowDialog("Settings",
                                     "These settings are no valid addresses: " + string.Join(", ", errors),
                                     [new MessageBoxButtonInfo("OK", MessageBoxButtonStyle.Primary, true, true, MessageBoxAnswer.Ok, "RouteConfigurationOk")]);
    }

    internal IEnumerable<string> GetErrors()
    {
        if (!Uri.TryCreate(settings.Address, UriKind.Absolute, out var address) || (address.Scheme != Uri.UriSchemeHttp && address.Scheme != Uri.UriSchemeHttps))
        {
            yield return nameof(ISettings.Address);
        }

        // Keys are the property names, so the message names the setting the user has to fix.
        var routes = new Dictionary<string, string>
        {
            [nameof(ISettings.AccountServiceRoute)] = settings.AccountServiceRoute,
            [nameof(ISettings.DocTransRoute)] = settings.DocTransRoute,
            [nameof(ISettings.SupportRoute)] = settings.SupportRoute,
            [nameof(ISettings.StatisticsRoute)] = settings.StatisticsRoute,
            [nameof(ISettings.ABExperimentationRoute)] = settings.ABExperimentationRoute,
            [nameof(ISettings.TextTranslationRoute)] = settings.TextTranslationRoute,
            [nameof(ISettings.TextTranslationProRoute)] = settings.TextTranslationProRoute,
            [nameof(ISettings.SsoRoute)] = settings.SsoRoute,
            [nameof(ISettings.GlossaryRoute)] = settings.GlossaryRoute,
            [nameof(ISettings.NativeFeedbackRoute)] = settings.NativeFeedbackRoute,
        };
        foreach (var (name, route) in routes)
        {
            // RelativeOrAbsolute accepts relative paths as well as absolute URIs, so a route is
            // listed only when neither form parses.
            if (!Uri.TryCreate(route, UriKind.RelativeOrAbsolute, out _))
            {
                yield return name;
            }
        }
    }
}
