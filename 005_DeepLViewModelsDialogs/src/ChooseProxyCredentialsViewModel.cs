/*
 * Adapts the credentials dialog for a proxy. The constructor puts the proxy host into the
 * localized prompt, and PublishOpenedStatistic reports the view opening through the injected
 * publisher.
 */
using DeepL.Models.Statistics.Domain;
using DeepL.Utilities.Events;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.Dialogs
{
  public class ChooseProxyCredentialsViewModel : ChooseCredentialsViewModel
  {
    private readonly IEventPublisher publisher;

    public ChooseProxyCredentialsViewModel(
      string proxyHost,
      IEventPublisher publisher,
      ICurrentTextsViewModel currentTextsViewModel)
      : base(currentTextsViewModel)
    {
      this.publisher = publisher;
      // The localized text is read once, here, so a later change of language does not update
      // Description.
      Description = string.Format(
        currentTextsViewModel.CurrentTexts.proxy_user_credentials_needed,
        proxyHost);
    }

    public void PublishOpenedStatistic()
    {
      publisher.Publish(new ViewOpenedStatistic(ViewOpenedKind.ChooseProxyCredentials));
    }
  }
}
