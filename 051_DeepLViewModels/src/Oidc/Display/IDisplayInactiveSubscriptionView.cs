namespace DeepL.ViewModels.Oidc.Display;

/// <summary>
/// Tells the user that the subscription is no longer active.
/// </summary>
public interface IDisplayInactiveSubscriptionView
{
    void Show();
}
