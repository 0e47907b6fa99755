namespace DeepL.ViewModels.Dialogs.Display;

/// <summary>
/// The username and password entered in a credentials dialog.
/// </summary>
public record ChosenCredentials(string Username, string Password);
