namespace DeepL.ViewModels.Experiments;

/// <summary>
/// Experiment DNA-2754: the survey in the menu and as a balloon.
/// </summary>
public interface IDna2754
{
    bool ShowSurvey { get; }

    bool ShowBubble { get; }

    string? SurveyUrl { get; }
}
