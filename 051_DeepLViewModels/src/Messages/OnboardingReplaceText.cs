namespace DeepL.ViewModels.Messages;

/// <summary>
/// The translation the onboarding's quick translate would paste, handed to the onboarding instead.
/// </summary>
public sealed class OnboardingReplaceText
{
    public OnboardingReplaceText(string text)
    {
        Text = text;
    }

    public string Text { get; }
}
