namespace DeepL.ViewModels.Onboarding.Display;

/// <summary>
/// Shows the onboarding of document translation.
/// </summary>
public interface IDisplayOnboardingDocTrans
{
    void Display();
}
