using System.Windows.Input;

namespace DeepL.ViewModels.Notifications;

/// <summary>
/// A message shown in the main window's notification bar, optionally with one action.
/// </summary>
public class Notification
{
    public Notification(string message, string? actionText = null, ICommand? action = null)
    {
        Message = message;
        ActionText = actionText;
        Action = action;
    }

    public string Message { get; }

    public string? ActionText { get; }

    public ICommand? Action { get; }

    /// <summary>
    /// How long the notification stays; null keeps it until it is closed.
    /// </summary>
    public TimeSpan? Lifetime { get; init; }
}
