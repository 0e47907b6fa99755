namespace DeepL.ViewModels.Feedback.Display;

/// <summary>
/// Shows the feedback view.
/// </summary>
public interface IDisplayFeedbackView
{
    void Show();
}
