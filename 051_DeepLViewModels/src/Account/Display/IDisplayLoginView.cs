namespace DeepL.ViewModels.Account.Display;

/// <summary>
/// Shows the login view.
/// </summary>
public interface IDisplayLoginView
{
    void Show(DisplayLoginRequestViewModel request);
}
